/*
 * Base offer payload holding a callback that receives an integer credit amount.
 */
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA
{
    public class OfferData
    {
        public UnityEngine.Events.UnityAction<int> addCredites;
    }
}
