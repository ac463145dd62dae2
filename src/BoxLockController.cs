/*
 * A combination lock made of clickable NGUI digit sprites. Start gives each dial in oArrayNumber a
 * click handler that steps its digit. The field mCurrentNumber holds the whole combination as one
 * string, with one character per dial in array order. Each click rewrites that dial's character
 * and compares the string with oCorrectNumber. A match sets isSuccessful, which freezes every
 * dial, and fires OnSuccessfull.
 */
using System.Linq;
using Example;
using UnityEngine;

public class BoxLockController : MonoBehaviour
{
    public GameObject[] oArrayNumber;
    public string oInitNumber;
    public string oCorrectNumber;
    public int oMinNumber;
    public int oMaxNumber = 9;

    private string mCurrentNumber;
    

    public System.Action OnSuccessfull;
    private bool isSuccessful;

    private void Start()
    {
        // If no correct number is set, no dial gets a click handler.
        if (oCorrectNumber.IsNullOrEmpty())
        {
            Debug.LogError("Please set correct number");
            return;
        }

        oArrayNumber.EachWithIndex((item, num) =>
        {
            SetupNumberCollider(item, num);
        });
    }
    public void SetBoxIsOpen()
    {
        oInitNumber = oCorrectNumber;
        oArrayNumber.EachWithIndex((item, num) =>
        {
            var sprite = item.GetComponent<UISprite>();
            // Example: the sprite name lock_num_3 gives the prefix lock_num_, and the digit is
            // appended to that prefix.
            var split = sprite.spriteName.Split('_');
            split[split.Length - 1] = string.Empty;

            var prefix = string.Join("_", split);
            // oCorrectNumber needs at least as many characters as there are dials.
            var number = oInitNumber[num].ToString();

            sprite.spriteName = prefix + number;
            NGUITools.DestroyBoxCollider(item);
        });
    }
    private void SetupNumberCollider(GameObject mObj, int iNum)
    {
        var sprite = mObj.GetComponent<UISprite>();

        var split = sprite.spriteName.Split('_');
        split[split.Length - 1] = string.Empty;

        var prefix = string.Join("_", split);

        // This local shadows the string field, and the click closure captures it as this dial's
        // own digit.
        var mCurrentNumber = 0;
        if (!oInitNumber.IsNullOrEmpty())
        {
            mCurrentNumber = int.Parse(oInitNumber[iNum].ToString());
            sprite.spriteName = prefix + mCurrentNumber;
        }
            
        // The field starts null, so concatenation builds the combination; three dials with an
        // empty oInitNumber give 000.
        this.mCurrentNumber += mCurrentNumber.ToString();

        UIEventListener.Get(mObj).onClick = (sender) =>
        {
            AudioManager.instance._Play("button");

            if (isSuccessful)
                return;

            // Wraps from oMaxNumber back to oMinNumber; with 0 and 9, a dial at 9 goes to 0.
            mCurrentNumber = (mCurrentNumber == oMaxNumber) ? oMinNumber : mCurrentNumber += 1;
            sprite.spriteName = prefix + mCurrentNumber;
            this.mCurrentNumber = this.mCurrentNumber.ReplaceAt(iNum, 1, mCurrentNumber.ToString());

            if (this.mCurrentNumber == oCorrectNumber)
            {
                isSuccessful = true;
                if (OnSuccessfull != null)
                    OnSuccessfull();
            }
        };
    }
}
