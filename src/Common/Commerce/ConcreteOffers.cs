/*
 * Defines offer payloads for the Adsorb connector. A shared base adds a useGameGUI flag and a
 * typeMessage tag. Three concrete messages each carry a bool result callback and some text fields.
 * Each constructor sets its own tag, 1, 2 or 3, so code holding the base type can branch on
 * typeMessage.
 */
using UnityEngine;
using MIVIZA.Commerce;

namespace MIVIZA{
    public abstract class OfferDataAdsorbConnector : OfferData
    {
        public bool useGameGUI = false;

        /// <summary>
        /// The protected setter means only derived constructors assign the tag.
        /// </summary>
        public int typeMessage { get; protected set; }
    }

    public class OfferDataAdsorbConnectorHelper : OfferDataAdsorbConnector
    {
        public UnityEngine.Events.UnityAction<bool> result;

        public string caption = string.Empty;

        public string reward = string.Empty;

        public string entircementText = string.Empty;

        public string buttonlabel = string.Empty;

        public OfferDataAdsorbConnectorHelper()
        {
            typeMessage = 1;
        }
    }

    public class OfferDataAdsorbConnectorSuccess : OfferDataAdsorbConnector
    {
        public UnityEngine.Events.UnityAction<bool> result;

        public string achivienment = string.Empty;

        public string reward = string.Empty;

        public OfferDataAdsorbConnectorSuccess()
        {
            typeMessage = 2;
        }
    }

    public class OfferDataAdsorbConnectorNeitral : OfferDataAdsorbConnector
    {
        public UnityEngine.Events.UnityAction<bool> result;

        public string caption = string.Empty;

        public string body = string.Empty;

        public OfferDataAdsorbConnectorNeitral()
        {
            typeMessage = 3;
        }
    }
}
