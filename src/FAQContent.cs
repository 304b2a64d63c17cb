/*
 * One expandable FAQ row. SetInfo stores an ID, title and description. Close empties the
 * description label and sets the arrow to 0 degrees, and Open puts the text back and turns the
 * arrow to -90 degrees on z. Start calls Close, so a freshly spawned row begins collapsed even
 * though SetInfo already filled its text.
 */
using UnityEngine.UI;
using UnityEngine;

public class FAQContent : MonoBehaviour {
	private bool _isActive;

	[SerializeField]
	private GameObject _arrow;

	/// <summary>
	/// The index FAQManager assigns, which it uses to find this row in its own list.
	/// </summary>
	private int _id;
	private string _title;
	private string _description;

	[SerializeField]
	private Text _titleText;

	[SerializeField]
	private Text _descriptionText;

	
	#region Properties
	public bool IsActive {
		get { 
			return _isActive;
		}
	}

	public int ID {
		get { 
			return _id;
		}
	}
	#endregion Properties

	private void Start () {
		Close ();
	}
	
	public void SetInfo (int id, string title, string description) {
		_id = id;
		_title = title;
		_titleText.text = title;
		_description = description;
		_descriptionText.text = description;
	}

	public void Close () {
		_isActive = false;
		_descriptionText.text = string.Empty;

		var rot =_arrow.transform.localRotation;
		rot.eulerAngles = new Vector3 (0f, 0f, 0f);
		_arrow.transform.localRotation = rot;
	}

	public void Open () {
		_isActive = true;
		_descriptionText.text = _description;

		var rot =_arrow.transform.localRotation;
		rot.eulerAngles = new Vector3 (0f, 0f, -90f);
		_arrow.transform.localRotation = rot;
		
	}


}
