/*
 * Lists one recipe as a button; a click shows it in RecipeDetails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RecipeItem : MonoBehaviour {
	public CraftingRecipe craftingRecipe;

	[SerializeField]
	private Button _button;
	/// <summary>
	/// The button and text are resolved on first access and cached.
	/// </summary>
	public Button button {
		get {
			if (_button==null) {
				_button = GetComponent<Button>();
			}
			return _button;
		}
	}

	private Text _text;
	public Text text {
		get {
			if (_text==null) {
                _text = GetComponentInChildren<Text>();
			}
			return _text;
		}
	}

	public void ItemClick() {
		RecipeDetails.Instance.Set(craftingRecipe);
	}

	public void UpdateText (string str) {
		StartCoroutine(UpdateTextAfterAFrame(str));
	}
	/// <summary>
	/// The text is written at the end of the frame, not at once.
	/// </summary>
	private IEnumerator UpdateTextAfterAFrame(string str) {
        yield return new WaitForEndOfFrame();
		text.text = str;
    }
}
