/*
 * Stage using StageBase as it is, with no overrides of its own.
 */
using UnityEngine;

public class SS8 : StageBase {

}
