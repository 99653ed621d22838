/*
 * Unity component with a public integer score field that defaults to zero.
 */
using UnityEngine;

public class GameAchievement : MonoBehaviour {

	public int mScore = 0;
	
}
