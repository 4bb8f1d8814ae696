/*
 * Declares UGameObjectPool, a class with no fields or methods.
 */
using UnityEngine;

public class UGameObjectPool
{
}
