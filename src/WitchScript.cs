/*
 * Enemy that uses the EnemyClass behaviour as is.
 */
using UnityEngine;

public class WitchScript : EnemyClass
{
}
