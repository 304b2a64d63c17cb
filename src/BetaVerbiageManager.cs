/*
 * On Start, parses the assigned JSON TextAsset and shows its "description" value in the
 * description label.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class BetaVerbiageManager : UIFantasyPage {
	
	[SerializeField]
	private Text _description;

	[SerializeField]
	private TextAsset _betaVerbiage;

	private void Start () {

		JSONNode list = SimpleJSON.JSONNode.Parse (_betaVerbiage.text);
		_description.text = list["description"];

	}


}
