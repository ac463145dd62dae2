/*
 * Stage that adds no overrides and relies entirely on StageBase behavior.
 */
using UnityEngine;

public class SS4 : StageBase {

}
