/*
 * Drives one position button whose GameObject name serves as both its position key and its label
 * text. It stores a question option, asks APIManager to show that option's players, and tells
 * PlayerListManager to open the panel that matches its own name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameOption : MonoBehaviour {
    private GameDetail.QuestionOptionList _gameDetailOption;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Image _activeImage;
    [SerializeField]
    private PlayerListManager _playerListManager;

    public GameDetail.QuestionOptionList GameDetailOption
    {
        get { return _gameDetailOption; }
    }

    public void SetGameOptionInfo(GameDetail.QuestionOptionList gameDetailOption)
    {
        _gameDetailOption = gameDetailOption;
    }

    public void DisplayPlayerList()
    {
        APIManager.Singleton.DisplayPlayerList(_gameDetailOption);
        // Object names other than C, F, G or U open no panel.
        _playerListManager.OpenTargetPanel(this.gameObject.name);
    }

    public void SetActiveColor()
    {
        text.text = "<color=#52AEDEFF>" + this.gameObject.name + "</color>";
        _activeImage.gameObject.SetActive(true);
    }

    public void SetInActiveColor()
    {
        text.text = "<color=#FFFFFFFF>" + this.gameObject.name + "</color>";
        _activeImage.gameObject.SetActive(false);

    }
}
