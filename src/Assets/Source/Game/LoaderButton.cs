/*
 * Declares a MonoBehaviour component that carries no fields or behaviour.
 */
using UnityEngine;

public class LoaderButton : MonoBehaviour  {

}
