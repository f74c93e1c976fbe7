/*
 * Declares an empty class with no fields, methods or behaviour.
 */
using jalriNor.Unity;
using UnityEngine;

public class ConstantsManager
{
}
