/*
 * Home footer intro animation; all of its behaviour comes from HomeAnimatioManager, with nothing
 * added.
 */
using UnityEngine;

public class HomeAnimatio_Footer : HomeAnimatioManager {
    

}
