// Stand-in for 2D Toolkit's sprite (nothing is drawn): it only keeps its tint colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {

	public Color color = Color.white;
}
