/*
 * Six-slide tutorial shown through Menus. It advances one slide per Next button press and fires
 * FinishedTutorial after the last slide, which MenusDisplay turns into a game start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenusTutorial : MonoBehaviour {

	private int mSlideIndex = 0;

	private List<GameObject> mSlides;

	private tk2dTextMesh mLabel;

	void Awake () {
		mLabel = transform.FindChild("Label").GetComponent<tk2dTextMesh>();
		mLabel.text = "Tutorial 1/6";
		mLabel.Commit();

		mSlides = new List<GameObject>();
		mSlides.Add(transform.FindChild("Slide0").gameObject);
		mSlides.Add(transform.FindChild("Slide1").gameObject);
		mSlides.Add(transform.FindChild("Slide2").gameObject);
		mSlides.Add(transform.FindChild("Slide3").gameObject);
		mSlides.Add(transform.FindChild("Slide4").gameObject);
		mSlides.Add(transform.FindChild("Slide5").gameObject);

		for (int i = 0; i < mSlides.Count; i++) {
			mSlides[i].SetActive(false);
		}

		transform.FindChild("NextButton").GetComponent<NoButton>().HandleButtonTriggered += OnNextButton;
		transform.parent.GetComponent<Menus>().HandleShowTutorial += OnShowTutorial;
		// Hidden right after subscribing, so the panel waits for the show event.
		gameObject.SetActive(false);
	}

	private void OnNextButton() {
		// Example: on slide index 5, a press hides that slide and moves to 6, which equals the
		// count, so the tutorial ends instead of indexing past the list.
		mSlides[mSlideIndex].SetActive(false);
		mSlideIndex++;
		if (mSlideIndex == mSlides.Count) {
			transform.parent.GetComponent<Menus>().FireFinishedTutorial();
			gameObject.SetActive(false);
		}
		else {
			mSlides[mSlideIndex].SetActive(true);
			// The label is one-based, so index 2 shows Tutorial 3/6.
			mLabel.text = "Tutorial " + (mSlideIndex + 1) + "/6";
			mLabel.Commit();
		}
	}

	private void OnShowTutorial () {
		gameObject.SetActive(true);
		mSlides[mSlideIndex].SetActive(true);
	}
}
