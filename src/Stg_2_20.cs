/*
 * A stage with no extra setup; its start hook is empty.
 */
using UnityEngine;

public class Stg_2_20 : StageBase
{
    // initilaize
    protected override void vir_Start()
    {        
    }
}
