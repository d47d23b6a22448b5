namespace MIVIZA.Promo
{
    public enum PROMO_SYSTEM
    {
        NONE,
        SIMPLE_PROMO_WINDOW,
        STATIC_ANIMATION,
        INITERSTUTIAL
    }

    /// <summary>
    /// Текстуры баннера (обычная, @1x, @2x) хранятся в кэше SaveManager под id баннера
    /// </summary>
    public class BannerTextures
    {
    }
}
