/*
 * Stage that takes all of its behavior from StageBase and adds no overrides.
 */
using UnityEngine;

public class SS3 : StageBase {

}
