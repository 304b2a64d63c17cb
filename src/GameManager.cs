/*
 * Drives the team-building page. UpdateGameInfo, UpdateGameOptions and UpdateChoseListInfo load a
 * game's details, option lists and per-position slot counts. AddToSelectedPlayers and
 * RemoveFromSelectedPlayers then move players in and out of the lineup, keeping slot counts and
 * the remaining budget in step. Position names link the parts and must equal both
 * PlayerData._position and the GameObject names of the GameOption toggles. SetSelectedPlayersList
 * replays an earlier lineup through the same add path, and OnDisable returns the page to its
 * create-a-team state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : UIFantasyPage {

	[System.Serializable]
	public class GameInfoLabels {
		public Text _poolName;
		public Text _gameID;
		public Text _playersCount;
		public Text _teamParticipants;
		public Text _entryFee;
		public Text _prize;
		public Text _startDate;
		public Text _endDate;
		public Text _gameBudget;
	}

	[System.Serializable]
	public class PlayerInfoLabels {
		public Text _playerName;
		public Text _playerNumber;
		public Text _playerTeam;
		public Text _playerPosition;
	}

	[System.Serializable]
	public class PlayerPosition {
		public string _position;
		public int _availableSlots;
		public int _maximumSlots;
	}

	[SerializeField]
	private GameInfoLabels _gameInfo;

	[SerializeField]
	private PlayerInfoLabels _playerInfo;

	/// <summary>
	/// Their order sets the picking sequence, because a filled position opens the option named
	/// after the next entry. The completion check reads entries 0 to 3.
	/// </summary>
	[SerializeField]
	private PlayerPosition[] _playerPositions;

	[SerializeField]
	private List<GameOption> _gameOptions;

	[SerializeField]
	private PlayerListManager _playerListManager;
	
	[SerializeField]
	private SelectedPlayerManager _selectedPlayerManager;

	private List<SelectedPlayer> _selectedPlayerList = new List<SelectedPlayer> ();

	
	#region Properties
	public List <SelectedPlayer> SelectedPlayerList {
		get { 
			return _selectedPlayerList;
		}
	}

	public GameDetail.Content CurrentGameDetailContent {
		get { 
			return _currentGameDetailContent;
		}
	}
	#endregion Properties

	/// <summary>
	/// Its _budget field is the remaining budget that ReduceBudget and RollbackBudget change, so
	/// UpdateGameInfo must set it before any player is added.
	/// </summary>
	private GameDetail.Content _currentGameDetailContent;

	[SerializeField]
	private Text _budgetResponse;

	private float _maxBudget;

	[SerializeField]
	private GameObject _page1;

	[SerializeField]
	private GameObject _page2;

	[SerializeField]
	private GameObject _scrollBar;

	[SerializeField]
	private GameObject _submitButton;

	[SerializeField]
	private GameObject _submitModifyButton;

	[SerializeField]
	private GameObject _contestsButton;

	[SerializeField]
	private Text _buttonModifyText;

	[SerializeField]
	private Text _titleModifyText;

	[SerializeField]
	private GameObject _budgetExceedPrompt;

	[SerializeField]
	private Text _promptMessage;

	[SerializeField]
	private GameObject _selectPlayersPage;

	[SerializeField]
	private GameObject _yourLineupPage;

	[SerializeField]
	private Toggle _selectPlayersToggle;

	[SerializeField]
	private Toggle _yourLineupToggle;

	/// <summary>
	/// Set by ModifyMode. While it is set, filling the lineup skips the completion prompt once, and
	/// the flag is then cleared.
	/// </summary>
	private bool _isModifyMode;

	private void OnEnable () {
		// UpdateGameInfo appends to this label, so it is emptied each time the page is enabled.
		_gameInfo._teamParticipants.text = string.Empty;
		GoToPage2 ();
		GoToSelectPlayerPage ();
	}

	/// <summary>
	/// Restores the create-a-team state: the submit buttons, the page name and title, page 2, the
	/// first game option switched on with all others off, and no selected players.
	/// </summary>
	private void OnDisable () {
		_submitButton.SetActive (true);
		_submitModifyButton.SetActive (false);
		_contestsButton.SetActive (false);

		this.gameObject.name = "CREATE A TEAM";
		_titleModifyText.text = "PICK YOUR LINEUP";
		_isModifyMode = false;
		GoToPage2 ();
		_playerListManager.ClearAllPanels ();

		for (int i = 0; i < _gameOptions.Count; i++) {
			if (i != 0) { 
				_gameOptions[i].SetInActiveColor ();
				_gameOptions[i].GetComponent<Toggle> ().isOn = false;
			} else {
				_gameOptions[i].GetComponent<Toggle> ().isOn = true;
				_gameOptions[i].SetActiveColor ();
				
			}
		}
		_selectedPlayerManager.RemoveAllSelectionPlayers ();
	}

	public void OnSubmissionSuccess () {
		_submitModifyButton.SetActive (false);
		_submitButton.SetActive (false);
		_contestsButton.SetActive (true);
	}

	public void GoToPage1 () {
		_page1.SetActive (true);
		_page2.SetActive (false);
	}

	public void GoToPage2 () {
		_page1.SetActive (false);
		_page2.SetActive (true);
	}

	public void GoToSelectPlayerPage () {
		_selectPlayersPage.SetActive (true);
		_yourLineupPage.SetActive (false);

		_selectPlayersToggle.isOn = true;
		_yourLineupToggle.isOn = false;
	}

	public void GoToYourLineupPage () {
		_selectPlayersPage.SetActive (false);
		_yourLineupPage.SetActive (true);

		_selectPlayersToggle.isOn = false;
		_yourLineupToggle.isOn = true;
	}


	public void UpdateGameInfo (GameDetail.Content gameDetailContent, List<GameData.GameTeams> gameTeams) {
		// &#39; is the HTML entity for an apostrophe. It is turned back into ' before display, and
		// the corrected name is what gets stored in _currentGameDetailContent.
		if (gameDetailContent._poolName.Contains ("&#39;")) 
			gameDetailContent._poolName = gameDetailContent._poolName.Replace ("&#39;", "'");
		
		
		_gameInfo._poolName.text = gameDetailContent._poolName;
		_gameInfo._gameID.text = "ID:<color=#FFDB00FF> #"+ gameDetailContent._seriesID +"</color>";
		_gameInfo._playersCount.text = "Contestants: <color=#CF7F00FF>" + gameDetailContent._playersCount + "</color>";
		// N0 prints whole numbers with group separators, so 12500 becomes 12,500 in a culture that
		// groups with commas.
		_gameInfo._entryFee.text = "Entry Fee: <color=#CF7F00FF>" +gameDetailContent._entryFee.ToString("N0") + "</color>";
		_gameInfo._prize.text = "Prizes: <color=#CF7F00FF>" + gameDetailContent._prize.ToString("N0") + "</color>";
		_gameInfo._startDate.text = "Starts: <color=#CF7F00FF>" +gameDetailContent._formattedStartDate+ "</color>";
		_gameInfo._endDate.text = "Ends: <color=#CF7F00FF>" +gameDetailContent._formattedEndDate+ "</color>";
		_gameInfo._gameBudget.text = "BUDGET: " + gameDetailContent._budget.ToString("N0");
		_maxBudget = gameDetailContent._budget;

		for (int i = 0; i < gameTeams.Count; i++) {
			// Each matchup is added as the visiting team, a hyphen, then the home team, followed
			// by a space.
			_gameInfo._teamParticipants.text += "<color=#CF7F00FF>" + gameTeams[i]._visitTeam + "</color>-<color=#CF7F00FF>"+ gameTeams[i]._homeTeam+ "</color> ";
		}

		_currentGameDetailContent = gameDetailContent;
	}
	
	public void UpdateGameOptions (GameDetail.QuestionOptionList gameDetailQuestion) {
		// Only an option whose GameObject name equals the question name receives the question's
		// info.
		foreach (var go in _gameOptions) {
			if (go.gameObject.name == gameDetailQuestion._questionName)
				go.SetGameOptionInfo (gameDetailQuestion);
		}
	}

	public void UpdateChoseListInfo (GameDetail.ChoseList gameDetailChoseList) {
		// Sets both counts to _maxSelections, so a position allowing 2 picks starts at 2 of 2.
		// Calling it again refills the slots even if players were already added.
		for (int i = 0; i < _playerPositions.Length; i++) {
			if (_playerPositions[i]._position == gameDetailChoseList._option) {
				_playerPositions[i]._availableSlots = gameDetailChoseList._maxSelections;
				_playerPositions[i]._maximumSlots = gameDetailChoseList._maxSelections;
			}
		}
	}

	public void UpdatePlayerInfo (PlayerData playerData) {
		_playerInfo._playerName.text = playerData._name;
		_playerInfo._playerNumber.text = string.Empty;
		_playerInfo._playerTeam.text = "TEAM: "+ playerData._teamName;
		_playerInfo._playerPosition.text = "POSITION: "+ playerData._position;	
	}

	/// <summary>
	/// The first entry's position decides the add buttons for the whole list: they are hidden when
	/// that position has no free slots and shown otherwise. The list is therefore expected to be
	/// non-empty and to hold a single position.
	/// </summary>
	public void DisplayPlayers (List <PlayerData> playerDataList) {
		_playerListManager.DisplayPlayerList (playerDataList);

		for (int i = 0; i < _playerPositions.Length; i++) {
			if (_playerPositions[i]._position == playerDataList[0]._position) {
				if (_playerPositions[i]._availableSlots <= 0) 
					_playerListManager.HideAllAddButton ();
				else if (_playerPositions[i]._availableSlots > 0)
					_playerListManager.ShowAllAddButton ();
			}
		}
	}

	public void ModifyMode () {
		// Renames the page object and swaps in the modify submit button; OnDisable undoes all of
		// this.
		this.gameObject.name = "MODIFY YOUR TEAM";
		_titleModifyText.text = "MODIFY YOUR LINEUP";
		_submitModifyButton.SetActive (true);
		_submitButton.SetActive (false);
		_isModifyMode = true;
	}

	public void SetSelectedPlayersList (List<MyGamesDetailData.SelectionInMatch> selectionsInMatch, int categoryID) {
		Debug.Log ("reloading my previous match.");
		for (int j = 0; j < selectionsInMatch.Count; j++) {
			// Rebuilds a PlayerData from each earlier selection, using the question as the
			// position and the option cost as the salary, so the slot and budget bookkeeping
			// treats it like a fresh pick.
			var playerData = new PlayerData ();
				playerData._categoryID = categoryID;
				playerData._position = selectionsInMatch[j]._question;
				playerData._seriesQuestionID = selectionsInMatch[j]._questionID;
				playerData._maxSelections = selectionsInMatch[j]._questionNumberSelection;
				playerData._optionID = selectionsInMatch[j]._questionOptionID;
				playerData._name = selectionsInMatch[j]._questionOptionIDName;
				playerData._salarySimple = selectionsInMatch[j]._questionOptionIDCost;

			// A fresh prefab instance carries the data into AddToSelectedPlayers, which hides the
			// instance once it is placed in a slot.
			var playerContent = Instantiate (_playerListManager.PlayerContentPrefab);
				playerContent.SetInfo (playerData);

				AddToSelectedPlayers (playerContent);
		}
	}

	public void AddToSelectedPlayers (PlayerContent playerContent) {
		// A pick is refused, with a prompt and the refusal sound, when its name matches a player
		// already in a selected slot or its salary is above the remaining budget.
		bool allow = true;

		for (int i = 0; i < _selectedPlayerManager.SelectedPlayers.Length ; i++) {
			if (playerContent.CurrentPlayerData()._name == _selectedPlayerManager.SelectedPlayers[i].PlayerName) {
				allow = false;
				DisplayPrompt ("You have already picked this player.");
				SoundManager.Instance.PlayCantSelectPlayerButtonSound ();
				break;
			}

			if (playerContent.CurrentPlayerData()._salarySimple > _currentGameDetailContent._budget) {
				allow = false;
				 SoundManager.Instance.PlayCantSelectPlayerButtonSound ();
				 DisplayPrompt ("By selecting this player you will exceed your budget.\nPlease pick another player.\nThank you.");
				break;
			}

			
		}

		if (!allow)
			return;


		// Placing a player takes a slot from its position, hands the player to
		// SelectedPlayerManager under that position, hides its list entry and charges its rounded
		// salary to the budget.
		for (int i = 0; i < _playerPositions.Length ; i++) {
			if (playerContent.CurrentPlayerData()._position == _playerPositions[i]._position && _playerPositions[i]._availableSlots > 0) {
				 SoundManager.Instance.PlaySelectPlayerButtonSound ();
				_playerPositions[i]._availableSlots--;
				_selectedPlayerManager.SetSelectedPlayerValue (_playerPositions[i]._position, playerContent);
				playerContent.gameObject.SetActive (false);

				// With a budget of 50,000 and a salary of 12,345.6, the salary rounds to 12,346
				// and the budget drops to 37,654.
				ReduceBudget (Mathf.RoundToInt(playerContent.CurrentPlayerData()._salarySimple));

				// A filled position hides the add buttons. Unless the position is U, the option
				// named after the next position is opened and highlighted, and the filled one is
				// greyed out.
				if (_playerPositions[i]._availableSlots == 0) {
					_playerListManager.HideAllAddButton ();

					if (_playerPositions[i]._position != "U") {
						for (int ctr = 0; ctr < _gameOptions.Count ; ctr++) {
							if (_playerPositions[i+1]._position == _gameOptions[ctr].gameObject.name && _playerPositions[i+1]._position != null) {
								_gameOptions[ctr].DisplayPlayerList ();
								_gameOptions[ctr].GetComponent<Toggle> ().isOn = true;
								_gameOptions[ctr].SetActiveColor ();
							}

							if (_playerPositions[i]._position == _gameOptions[ctr].gameObject.name) {
								_gameOptions[ctr].SetInActiveColor ();
							}
						}
					}
				}

				// An overspent budget shows a warning. Otherwise the lineup is complete once the
				// first four positions have no free slots, which jumps to the lineup page; failing
				// both, the player is asked for more picks.
				if (CheckIfBudgetExceeded ()) {
					_budgetResponse.text = "Budget exceeded. Please adjust your team.";
					DisplayPrompt ("You have exceeded your budget.\nPlease modify your team. \nThank you!");
				}
				else if (_playerPositions[0]._availableSlots == 0 && 
				_playerPositions[1]._availableSlots == 0 && 
				_playerPositions[2]._availableSlots == 0 && 
				_playerPositions[3]._availableSlots == 0) {
					if (!_isModifyMode) 
						DisplayPrompt("Your team has been completed.\nYou can now submit your team!");
					_isModifyMode = false;
					_yourLineupToggle.isOn = true;
					GoToYourLineupPage ();
				}
				else
					_budgetResponse.text = "Pick more players to complete your team!";
			}
		}

	}

	/// <summary>
	/// A slot is given back only while the position has fewer free slots than its maximum, so a
	/// repeated removal cannot push the count past the limit. The player's list entry then
	/// reappears and its rounded salary returns to the budget.
	/// </summary>
	public void RemoveFromSelectedPlayers (PlayerContent selectedPlayer) {

		for (int i = 0; i < _playerPositions.Length; i++) {

			if(selectedPlayer != null) {
				Debug.Log ("Removing selected player: " + selectedPlayer.CurrentPlayerData()._name);

                if (selectedPlayer.CurrentPlayerData()._position == _playerPositions[i]._position) {
					if (_playerPositions[i]._availableSlots < _playerPositions[i]._maximumSlots) {
						_playerPositions[i]._availableSlots++;
						selectedPlayer.gameObject.SetActive (true);
						RollbackBudget (Mathf.RoundToInt(selectedPlayer.CurrentPlayerData()._salarySimple));
						_playerListManager.ShowAllAddButton ();
						if (CheckIfBudgetExceeded ()) {
							_budgetResponse.text = "Budget exceeded. Please adjust your team.";
						}
						else {
							_budgetResponse.text = "Pick more players to complete your team!";
						}		
					}
					
				}

				
			} 
			else {
				// A null player only writes this log line, once for each position.
				Debug.Log("selected player is null.");
			}
		}
	}

	/// <summary>
	/// The budget counts down from the game's value, so only a negative remainder means the lineup
	/// costs more than allowed.
	/// </summary>
	public bool CheckIfBudgetExceeded () {
		return (_currentGameDetailContent._budget < 0);
	}

	/// <summary>
	/// One prompt object serves every message, not only budget ones; showing it replaces its text.
	/// </summary>
	public void DisplayPrompt (string message) {
		_budgetExceedPrompt.SetActive (true);
		_promptMessage.text = message;
	}

	public void UpdateResponse (string message) {
		_budgetResponse.text = message;
	}

	private void ReduceBudget (int salary) {
		_currentGameDetailContent._budget -= salary;
		_gameInfo._gameBudget.text = "BUDGET: " + _currentGameDetailContent._budget.ToString("N0");
	}

	private void RollbackBudget (int salary) {
		_currentGameDetailContent._budget += salary;
		_gameInfo._gameBudget.text = "BUDGET: " + _currentGameDetailContent._budget.ToString("N0");
	}


	
}
