using UnityEngine;
using MyLib;

public class SM_InitApp : MainSceneManager {

}
