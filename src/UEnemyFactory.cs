/*
 * Declares UEnemyFactory, a public class with no members and no behavior.
 */
using UnityEngine;

public class UEnemyFactory {
}
