/*
 * Fills the page's description label once, in Start, with the "description" field of a JSON text
 * asset set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class AboutUsPage : UIFantasyPage
{
    [SerializeField] private Text _description = default;
    [SerializeField] private TextAsset _aboutUsContent = default;

    private void Start()
    {
        JSONNode jsonDescription = JSONNode.Parse(_aboutUsContent.text);

        _description.text = jsonDescription["description"];
    }
}
