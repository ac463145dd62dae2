/*
 * Adds no members; it only carries the inherited table-loading and label helpers.
 */
using UnityEngine;

public class GachaMainViewUISetting : ExtendedPrefabScript
{

}
