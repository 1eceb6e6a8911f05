using UnityEngine;
using EasyMobile;
using UnityEngine.UI;

public class ChooseWorld : MonoBehaviour {
    public Image[] LstImgBgUnlock; //list chứa backgound mở khóa world

    public Sprite SprBgUnlock; // hình backgound mở khóa world
    int maxWorld; // world max người chơi đc mở khóa

    //khi bật UI ChooseWorld
    void OnEnable()
    {
        // Highest unlocked world, rounded up. With SizeLevelInWorld of 30, MaxLevel 31 gives 60 /
        // 30 = 2.
        maxWorld = (GameData.MaxLevel + 29) / Common.SizeLevelInWorld;
        // Index 0 is not touched here. The array needs at least maxWorld + 1 entries.
        for (int i = 1; i <= maxWorld; i++)
        {
            LstImgBgUnlock[i].sprite = SprBgUnlock;
        }
    }

    //khi click chọn world
    public void OpenWorld(int world)
    {
        // Locked world. If MaxLevel equals CurrentLevelMax, the wait-for-release popup is shown
        // instead of the unlock alert.
        if (world > maxWorld)
        {
            if (GameData.MaxLevel == Common.CurrentLevelMax)
            {
                PopupManager.Instance.OpenPopupWaitRelease();
            }
            else
            {
                PopupManager.Instance.OpenPopupAlertUnlockWorld();
            }

            return;
        }
        // The world is stored before ChooseLevel opens, so that screen reads the new value.
        Common.CurrentWorldClickToOpenLevelChoose = world;
        MainMenu.Instance.OpenChooseLevel();
        SoundManager.PlaySound("CLICK", true);
    }

    /// <summary>
    /// đôi lúc player có thể ghé thăm các world cũ rồi quay lại ChooseWorld nên hàm này check xem có cần move ChosseLevel đến page đã lưu hay k
    /// </summary>
    /// <returns></returns>
    bool IsChooseWorldBeforeOpen()
    {
        int worldCurrent = 0;
        // Levels below 1 or above 120 leave worldCurrent at 0. Those match only when the chosen
        // world is 0.
        if (90 < GameData.CurrentLevel && GameData.CurrentLevel <= 120)
        {
            worldCurrent = 4;
        }
        else if (60 < GameData.CurrentLevel && GameData.CurrentLevel <= 90)
        {
            worldCurrent = 3;
        }
        else if (30 < GameData.CurrentLevel && GameData.CurrentLevel <= 60)
        {
            worldCurrent = 2;
        }
        else if (0 < GameData.CurrentLevel && GameData.CurrentLevel <= 30)
        {
            worldCurrent = 1;
        }

        if (worldCurrent == Common.CurrentWorldClickToOpenLevelChoose)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tính toán xem player đang đứng page thứ mấy trong ChooseLevel
    /// </summary>
    /// <returns></returns>
    int CalculatorCurrentPage()
    {
        //Tính xem hiện tại mình đang ở world nào,sau đó tính xem quay lại world đó thì sẽ ở page mấy của world đó
        int levelInWorldCurrent = GameData.CurrentLevel - (Common.CurrentWorldClickToOpenLevelChoose - 1) * Common.SizeLevelInWorld;

        // Ten levels per page. For example, level 45 in world 2 gives 45 - 30 = 15, which is page
        // 1.
        if (21 <= levelInWorldCurrent && levelInWorldCurrent <= 30)
        {
            return 2;
        }
        if (11 <= levelInWorldCurrent && levelInWorldCurrent <= 20)
        {
            return 1;
        }
        return 0;
    }
}
