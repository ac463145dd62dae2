/*
 * Switches on parts of the level-up text one at a time. changeColore shows every white text
 * object, and each starNAnim shows star N, that is goStars[N-1]. goStars needs as many entries as
 * the highest star method used, up to nine.
 */
using UnityEngine;

public class LvUpTextAnim : MonoBehaviour
{
    public GameObject[] goStars;
    public GameObject[] goWhiteTexts;

    // Use this for initialization
    void Start()
    {

    }

    public void changeColore()
    {
        for (int i = 0; i < goWhiteTexts.Length; i++)
        {
            goWhiteTexts[i].SetActive(true);
        }
    }

    public void star1Anim()
    {
        goStars[0].SetActive(true);
    }

    public void star2Anim()
    {
        goStars[1].SetActive(true);
    }

    public void star3Anim()
    {
        goStars[2].SetActive(true);
    }

    public void star4Anim()
    {
        goStars[3].SetActive(true);
    }

    public void star5Anim()
    {
        goStars[4].SetActive(true);
    }

    public void star6Anim()
    {
        goStars[5].SetActive(true);
    }

    public void star7Anim()
    {
        goStars[6].SetActive(true);
    }

    public void star8Anim()
    {
        goStars[7].SetActive(true);
    }

    public void star9Anim()
    {
        goStars[8].SetActive(true);
    }
}
