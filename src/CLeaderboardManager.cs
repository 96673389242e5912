/*
 * Submits scores in game type 1 only, to one of three leaderboards chosen by CMain's difficulty.
 * It first loads the local player's global score and then reports the old and new scores added
 * together, so each board keeps a running total.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CLeaderboardManager : MonoBehaviour {

    public delegate void ActionWithParam();

    public static CLeaderboardManager s_oLeaderboardManager;

    public ActionWithParam _oCbCompleted;

    private long _iScore;
    private string _szLayout;

    void Start() {
        s_oLeaderboardManager = GetComponent<CLeaderboardManager>();
    }

    public void sendScore(long iScore) {
        _iScore = iScore;
        if (CMain.s_iGameType == settings.MODE_COMPUTER) {
            _sendToDifficulty();
        }
    }

    private void _sendToDifficulty() {
        switch (CMain.s_iDifficultyMode) {
            case CMain.MODE_EASY:
                _sendToChart(_iScore, "LEADERBOARD_ID_BEGINNER", nullFunc);
                break;
            case CMain.MODE_MEDIUM:
                _sendToChart(_iScore, "LEADERBOARD_ID_INTERMEDIATE", nullFunc);
                break;
            case CMain.MODE_HARD:
                _sendToChart(_iScore, "LEADERBOARD_ID_ADVANCED", nullFunc);
                break;
        }
    }

    private void _sendToChart(long iScore, string szChartName, ActionWithParam oCallback) {
        Debug.Log("DEBUG SCORE TO POPULATE");

        // The local user id is read before the load, and the callback reports only if the returned
        // local score belongs to that id; with no local score yet, the previous score counts as 0.
        string szUserID = Social.localUser.id;

        ILeaderboard leaderboard = Social.CreateLeaderboard();
        leaderboard.id = szChartName;
        leaderboard.userScope = UserScope.Global;

        Debug.Log("CREATE LEADERBOARD:" + leaderboard.id);

        leaderboard.LoadScores((bool result) => {
            Debug.Log("LEADERRESULT:" + result);
            if (leaderboard.localUserScore == null || leaderboard.localUserScore.userID == szUserID) {
                long iPrevScore = leaderboard.localUserScore == null ? 0 : leaderboard.localUserScore.value;
                // Example: a stored 1200 plus a new 300 is reported as 1500.
                long iScoreToUpdate = iScore + iPrevScore;

                Debug.Log("iPrevScore:" + iPrevScore);
                Debug.Log("_iScore:" + iScore);
                Debug.Log("iScoreToUpdate:" + iScoreToUpdate);

                Social.ReportScore(iScoreToUpdate, szChartName, (bool success) => {
                    Debug.Log("_iScoreSUCCESS:" + success);
                    // The callback runs only after a report attempt, whatever its success; if the
                    // id check fails, it is never called.
                    oCallback();
                });
            }
        });
    }

    private void nullFunc() {
    }
}
