/*
 * Pattern lock (the board game of stage 7-12). Each piece of oArrayPattern is off ('0') or on
 * ('1'); a tap turns it over and its sprite shows the state by the last "_" part of its name, as
 * BoxLockController's dials show their digit. oInitPattern gives the starting states (all off when
 * empty). When the pieces read oCorrectPattern, for example "1001", OnSuccessfull runs once and
 * the pieces stop answering.
 */
using Example;
using UnityEngine;

public class PatternBoxLockController : MonoBehaviour
{
    public GameObject[] oArrayPattern;
    public string oInitPattern;
    public string oCorrectPattern;

    private string mCurrentPattern;

    public System.Action OnSuccessfull;
    private bool isSuccessful;

    private void Start()
    {
        if (oCorrectPattern.IsNullOrEmpty())
        {
            Debug.LogError("Please set correct pattern");
            return;
        }

        oArrayPattern.EachWithIndex((item, num) =>
        {
            SetupPatternCollider(item, num);
        });
    }

    private void SetupPatternCollider(GameObject mObj, int iNum)
    {
        var sprite = mObj.GetComponent<UISprite>();

        var split = sprite.spriteName.Split('_');
        split[split.Length - 1] = string.Empty;

        var prefix = string.Join("_", split);

        var mState = '0';
        if (!oInitPattern.IsNullOrEmpty())
        {
            mState = oInitPattern[iNum];
        }
        sprite.spriteName = prefix + mState;

        this.mCurrentPattern += mState.ToString();

        UIEventListener.Get(mObj).onClick = (sender) =>
        {
            AudioManager.instance._Play("kati");

            if (isSuccessful)
                return;

            mState = (mState == '1') ? '0' : '1';
            sprite.spriteName = prefix + mState;
            this.mCurrentPattern = this.mCurrentPattern.ReplaceAt(iNum, 1, mState.ToString());

            if (this.mCurrentPattern == oCorrectPattern)
            {
                isSuccessful = true;
                if (OnSuccessfull != null)
                    OnSuccessfull();
            }
        };
    }
}
