/*
 * Shows a ranked leaderboard and the logged-in user's own stats. DisplayLeaderboardByCategory
 * clears the rows, which shows the loading image, and asks APIManager for a category.
 * DisplayLeaderboard adds one LeaderboardItem per entry with alternating background colours, then
 * hides the loading image. Enabling the page requests "ByWins" and blanks the user fields when no
 * one is logged in, and disabling it removes the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One leaderboard row; wins arrive as text and are shown unchanged, while earnings arrive as a
/// number.
/// </summary>
public class LeaderboardData
{
    public int _rankNumber;
    public string _username;
    public string _winsCount;
    public int _earningsAmount;
}

public class LeaderboardPersonalData
{
    public string _username;
    public int _rankNumber;
    public int _wins;
    public int _earnings;
}

public class LeaderboardItem : MonoBehaviour
{
    [SerializeField] private Text _rankNumberLabel = default;
    [SerializeField] private Text _usernameLabel = default;
    [SerializeField] private Text _winsLabel = default;
    [SerializeField] private Text _earningsLabel = default;

	/// <summary>
	/// Copies one row into its labels; earnings go through OperatorModule.SubstringValue before
	/// display.
	/// </summary>
	public void SetRankInfo(LeaderboardData leaderBoardData)
	{
        _rankNumberLabel.text = leaderBoardData._rankNumber.ToString();
        _usernameLabel.text = leaderBoardData._username;
        _winsLabel.text = leaderBoardData._winsCount;
        _earningsLabel.text = OperatorModule.SubstringValue(leaderBoardData._earningsAmount);
	}
}

public class LeaderboardManager : UIFantasyPage
{
	[SerializeField] private Text _username = default;
    [SerializeField] private Text _userStats = default;
    [SerializeField] private LeaderboardItem _rankItemPrefab = default;
    [SerializeField] private Transform _rankParent = default;
    [SerializeField] private GameObject _loadingImage = default;
	[SerializeField] private GameObject _loadingPanel = default;

	public void DisplayLeaderboard(List<LeaderboardData> leaderboardData)
	{
        for (int i = 0; i < leaderboardData.Count; i++)
        {
            LeaderboardItem rankItem = Instantiate(_rankItemPrefab);
            // Rows alternate by index: a result of 0 gives dark grey (0.24 per channel), and
            // anything else gives black.
            if (OperatorModule.ModulusOperator(i, 2) == 0)
            {
                rankItem.GetComponent<Image>().color = new Color(0.24f, 0.24f, 0.24f);
            }
            else
            {
                rankItem.GetComponent<Image>().color = new Color(0f, 0f, 0f);
            }
            rankItem.gameObject.SetActive(true);
            rankItem.SetRankInfo(leaderboardData[i]);
            rankItem.transform.SetParent(_rankParent);
        }
        _rankParent.GetComponent<SizeFitter>().Refresh();

        _loadingImage.SetActive(false);
	}

    public void DisplayUserLeaderboardInfo(LeaderboardPersonalData userInfo)
    {
        _username.text = userInfo._username;
        // Earnings are shortened as on the ranking rows.
        _userStats.text = "RANK: " + userInfo._rankNumber + "  WINS: " + userInfo._wins + "  EARNINGS: " + OperatorModule.SubstringValue(userInfo._earnings);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the index loop sees a stable childCount; the
    /// loading image then stays on until new rows arrive.
    /// </summary>
    private void ClearLeaderboard()
    {
		for (int i = 0; i < _rankParent.childCount; i++)
		{
			Transform tr = _rankParent.GetChild(i);
			if (tr != null)
			{
				Destroy(tr.gameObject);
			}
		}
        _loadingImage.SetActive(true);
    }

    void OnEnable()
	{
		DisplayLeaderboardByCategory("ByWins"); //by default
        if (!APIManager.Singleton.IsAlreadyLoggedIn)
        {
            _username.text = string.Empty;
            _userStats.text = string.Empty;
        }
	}

    void OnDisable()
    {
        ClearLeaderboard();
    }

    public void DisplayLeaderboardByCategory(string category)
    {
        ClearLeaderboard();
        APIManager.Singleton.DisplayLeaderboard(category);
    }
}
