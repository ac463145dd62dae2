/*
 * Adds nothing to StageBase and uses the base behaviour unchanged.
 */
using UnityEngine;

public class OriginalStageScript : StageBase {

}
