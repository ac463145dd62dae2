/*
 * A coin the player taps to collect. Start floats it 70 units up from where it spawned, schedules
 * its removal after 20 s, orders its draw depth by height and sets its sound to the SE volume
 * setting. getMoney credits one coin with a particle burst, and moveObj nudges the coin sideways.
 */
using UnityEngine;

public class Money : MonoBehaviour
{
    SM_MyRoom gcGame;
    Vector3 dir;
    public TweenPosition twpObj;

    private float fPosX;
    private float fPosY;
    private float fRandomPos;

    private void Awake()
    {
        // Fetched in Awake, so getMoney and moveObj have the scene manager even if called before
        // Start.
        gcGame = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SM_MyRoom>();
    }

    void Start()
    {
        fPosX = gameObject.transform.localPosition.x;
        fPosY = gameObject.transform.localPosition.y;
        twpObj.from.x = fPosX;
        twpObj.from.y = fPosY;
        twpObj.to.x = fPosX;
        twpObj.to.y = fPosY + 70f;
        twpObj.PlayForward();
        
        //生成後、tweenで移動後、一定時間経過したら、消滅させる
        Destroy(gameObject, 20f);        
        Resources.UnloadUnusedAssets();
        // Depth is minus the local y, so lower coins draw on top: y 120 gives depth -120, y -50
        // gives 50.
        gameObject.GetComponent<UISprite>().depth = Mathf.RoundToInt(gameObject.transform.localPosition.y * -1);
        gameObject.GetComponent<UIPlaySound>().volume = PPManager.instance.GetFloat("Setting.SEVolume");
    }
    
    public void getMoney()
    {
        generateParticle();
		// The collider goes off before crediting, so a second tap on the same coin can't count
		// again.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gcGame.updateHaveMoney(1);
        MyLib.MyMethod.setDestroyObj(gameObject);
    }

    private void generateParticle()
    {
        GameObject goParticle = Instantiate(gcGame.goCoinParticle);
        MyRoomLib.MyRoomMethod.setParrent(ref goParticle, ref gcGame.goBottomObj, Vector3.one, gameObject.transform.localPosition);
        goParticle.SetActive(true);

        ParticleSystem particle = goParticle.GetComponent<ParticleSystem>();
        if (particle != null)
        {
            if (particle.main.loop)
            {
                // Looping particle systems get the CFX auto-stop and auto-destruct components
                // attached; one-shot systems get neither.
                goParticle.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
                goParticle.gameObject.AddComponent<CFX_AutoDestructShuriken>();
            }
        }
    }

    public void moveObj()
    {
        fPosX = gameObject.transform.localPosition.x;
        // The float Random.Range gives an offset from -30 to 30; the move is in local space and
        // takes 0.3 s.
        fRandomPos = Random.Range(-30f, 30f);
        iTween.MoveTo(gameObject, iTween.Hash("x", fPosX + fRandomPos, "islocal", true,
				"time", 0.3f, "easetype", iTween.EaseType.easeOutQuart));
    }

    void Ondestroy()
    {
        iTween.Stop();
    }
}
