/*
 * Shows the share of achievements completed in the current mode as this object's x scale: out of
 * 118 outside dungeon mode and out of 98 in it. It also passes the completed count to
 * GameSave.OpenSteamAchievement together with two numbers per mode.
 */
using UnityEngine;

public class TotalAchievementsProgress : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

     public void UpdateProgress(bool createCompletedMgs)
    {
        float prc = 0f;
        if(!GameMode.IsDungeonMode())
        {
            int labAchNum = GameSave.GetCompletedLabAchievementNum();   
            // For example, 59 completed gives 0.5, which also passes the skin check below.
            prc =  (float)labAchNum / 118f;
            GameSave.OpenSteamAchievement(2,labAchNum,60,false);
            GameSave.OpenSteamAchievement(3,labAchNum,118,false);
            // The completion call happens only when the caller asks for it and every achievement
            // in the mode is done.
            if(labAchNum == 118 && createCompletedMgs)
            {
                Game.instance.DungeonComplete(false);
            }
        }
        else
        {
            int dungeonAchNum = GameSave.GetCompletedDungeonAchievementNum();
            prc = (float)dungeonAchNum / 98f;
            GameSave.OpenSteamAchievement(57,dungeonAchNum,48,false);
            GameSave.OpenSteamAchievement(58,dungeonAchNum,98,false);
            if(dungeonAchNum == 98 && createCompletedMgs)
            {
                Game.instance.DungeonComplete(true);
            }
        }
        transform.localScale = new Vector3(prc,1f,1f);
        if(prc >= 0.5f)
        {
            SkinManager.instance.OpenSkin(SkinEnum.Zombi);
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public float GetPrc()
    {
        // The value is read back from the scale, so before UpdateProgress runs it returns whatever
        // x scale the object started with.
        return transform.localScale.x;
    }
}
