/*
 * Fills the movie ad confirmation popup's title and body on Start from the MovieADConfirmIndex and
 * MovieADConfirmMain rows of the MyRoom CSV table.
 */
using UnityEngine;

public class MovieADConfirm : MonoBehaviour
{
    private string[,] sCSVAry;
    public UILabel uilIndex;
    public UILabel uilMainText;

    // Use this for initialization
    void Start () {
        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);
        uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MovieADConfirmIndex", 1, 0, true);
        uilMainText.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MovieADConfirmMain", 1, 0, true);
    }
}
