/*
 * Home UI intro animation; all of its behaviour comes from HomeAnimatioManager, with nothing
 * added.
 */
using UnityEngine;

public class HomeAnimatio_UI : HomeAnimatioManager {

    

}
