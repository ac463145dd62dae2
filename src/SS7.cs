/*
 * Stage with no overrides, so all of its behavior comes from StageBase.
 */
using UnityEngine;

public class SS7 : StageBase {

}
