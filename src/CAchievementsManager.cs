/*
 * Reports achievement progress through Unity's Social API and exposes a static instance set in
 * Start. Each check reports 100 percent for one fixed achievement id, but only when CMain's
 * difficulty and game type match. The master check instead loads the player's achievements
 * asynchronously and reports only when the beginner, intermediate and hard ones are all complete.
 * Report callbacks ignore success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CAchievementsManager : MonoBehaviour {

    public static CAchievementsManager s_oAchievementsManager;

    void Start() {
        // Other scripts reach the manager through this static, which is null until Start has run.
        s_oAchievementsManager = GetComponent<CAchievementsManager>();
    }

    private void _debugAchievements() {
        Social.LoadAchievements((IAchievement[] achievements) => {
            if (achievements.Length > 0) {
                Debug.Log("Got " + achievements.Length + " achievement instances");
                string szMyAchievements = "My achievements:\n";
                foreach (IAchievement oAchievement in achievements) {
                    szMyAchievements += "\t" + oAchievement.id + " " + oAchievement.percentCompleted + " " + oAchievement.completed + " " + oAchievement.lastReportedDate + "\n";
                }
                Debug.Log(szMyAchievements);
            } else {
                Debug.Log("No achievements returned");
            }
        });
    }

    public void checkAchievements(string szID, params object[] aParam) {
        switch (szID) {
            case settings.ACHIEVEMENTS_ID_WELCOME:
                _checkWelcomeAchievement();
                break;
            case settings.ACHIEVEMENTS_ID_BEGINNER:
                _checkBeginnerAchievement();
                break;
            case settings.ACHIEVEMENTS_ID_INTERMEDIATE:
                _checkIntermediateAchievement();
                break;
            case settings.ACHIEVEMENTS_ID_ADVANCED:
                _checkAdvancedAchievement();
                break;
            case settings.ACHIEVEMENTS_ID_MASTER:
                _checkMasterAchievement();
                break;
            case settings.ACHIEVEMENTS_ID_FAST:
                _checkFastAchievement(aParam);
                break;
        }
    }

    public void showAchievements() {
        Social.ShowAchievementsUI();
    }

    private void _checkWelcomeAchievement() {
        Social.ReportProgress("welcome_masterchess", 100.0, (bool success) => { });
    }

    private void _checkBeginnerAchievement() {
        // Every difficulty check here requires game type 1; difficulties 0, 1 and 2 map to the
        // beginner, intermediate and hard ids.
        if (CMain.s_iDifficultyMode == CMain.MODE_EASY && CMain.s_iGameType == settings.MODE_COMPUTER) {
            Social.ReportProgress("beginner_masterchess", 100.0, (bool success) => { });
        }
    }

    private void _checkIntermediateAchievement() {
        if (CMain.s_iDifficultyMode == CMain.MODE_MEDIUM && CMain.s_iGameType == settings.MODE_COMPUTER) {
            Social.ReportProgress("intermediate_masterchess", 100.0, (bool success) => { });
        }
    }

    private void _checkAdvancedAchievement() {
        if (CMain.s_iDifficultyMode == CMain.MODE_HARD && CMain.s_iGameType == settings.MODE_COMPUTER) {
            Social.ReportProgress("hard_masterchess", 100.0, (bool success) => { });
        }
    }

    private void _checkMasterAchievement() {
        bool bBeginner = false;
        bool bIntermediate = false;
        bool bAdvanced = false;

        // The callback captures the flags and reads them only after the load completes; an empty
        // result leaves them false, so nothing is reported.
        Social.LoadAchievements((IAchievement[] achievements) => {
            if (achievements.Length > 0) {
                foreach (IAchievement oAchievement in achievements) {
                    switch (oAchievement.id) {
                        case "beginner_masterchess":
                            bBeginner = oAchievement.completed;
                            break;
                        case "intermediate_masterchess":
                            bIntermediate = oAchievement.completed;
                            break;
                        case "hard_masterchess":
                            bAdvanced = oAchievement.completed;
                            break;
                    }
                }
            }

            if (bBeginner && bIntermediate && bAdvanced) {
                Social.ReportProgress("master_masterchess", 100.0, (bool success) => { });
            }
        });
    }

    private void _checkFastAchievement(params object[] aParam) {
        // The first argument must be a boxed float, or the cast throws. Example: 540 seconds in
        // game type 1 reports the achievement, but 600 does not.
        float fTime = (float)aParam[0];
        if (fTime < 600f && CMain.s_iGameType == settings.MODE_COMPUTER) {
            Social.ReportProgress("fast_masterchess", 100.0, (bool success) => { });
        }
    }
}
