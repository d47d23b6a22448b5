/*
 * Holds enums for app actions, commerce display functions and commerce or ad systems. Each enum
 * lists NONE first, so NONE is its zero and default value.
 */
namespace MIVIZA
{
    public enum ACTION
    {
        NONE,
        INIT_MODULES,
        FORCE_SHOW_START_PROMO,
        JB_SAMPLE_SHOW_INTERSTUTIAL,
        JB_SAMPLE_SHOW_STATIC,
        JB_COMPLEX_SHOW_INTERSTUTIAL,
        JB_COMPLEX_SHOW_STATIC,
        LOGIN_FACEBOOK
    }
    
    
    public enum COMMERCE_FUNC
    {
        NONE,INTERSTUTIAL,STATIC,OFFER,MULTIOFFER
    }

    public enum COMMERCE_SYSTEM : byte
    {
        NONE, 
        NATIVE_X, 
        SUPERSONIC, 
        AD_AMAZON, 
        CHARTBOOST, 
        APP_LOVIN,
        ADSORB_CONNECTOR,
        CENTER_PUB
    }
}
