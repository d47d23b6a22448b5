/*
 * Unity component with no members of its own beyond MonoBehaviour.
 */
using UnityEngine;
using MIVIZA;

namespace MIVIZA.Essentials
{
    public class LicenceSystem : MonoBehaviour
    {
    }
}
