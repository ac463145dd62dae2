/*
 * An empty component deriving from ExtendedMonoEditor, with no fields or behaviour of its own.
 */
using UnityEngine;



public class CreateStage : ExtendedMonoEditor
{
}
