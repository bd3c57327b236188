/*
 * One row of the end-of-match table: texts for number, name, car, frags and points; HighlightSelf
 * tints the background with backColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalTableRowItem : MonoBehaviour {

	public Text number;
	public Text playerName;
	public Text car;
	public Text frags;
	public Text points;
	public Image back;
	public Color backColor;

	public void HighlightSelf(){
		back.color = backColor;
	}
}
