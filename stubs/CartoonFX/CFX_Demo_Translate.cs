// Stand-in for Cartoon FX's CFX_Demo_Translate, the demo component that moves an effect along;
// the game only switches it off when an effect stops, so here it is a plain component.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour { }
