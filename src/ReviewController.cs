/*
 * Runs a two-step like-then-review prompt whose answers are stored in AppModel. The first Yes or
 * No sets the like state and swaps the question text. The second answer sets the review state and
 * closes the dialog, which then opens a feedback email after a dislike or the store page after a
 * like.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ReviewController : MonoBehaviour 
{

	public GameObject _backdrop;
	public Text _description;
	
	void OnEnable()
	{
		UpdateDescription();
	}

	/// <summary>
	/// Combinations not listed here leave the current text as it was.
	/// </summary>
	private void UpdateDescription()
	{
		if (AppModel._data._likeState == LikeState.Unset)
		{
			_description.text = "Good rocket panting!\nDo you like it?";
		}
		else if (AppModel._data._likeState == LikeState.No && AppModel._data._reviewState == ReviewState.Unset)
		{
			_description.text = "We're sorry to hear that, care to let us know why?";
		}
		else if (AppModel._data._likeState == LikeState.Yes && AppModel._data._reviewState == ReviewState.Unset)
		{
			_description.text = "Great!\nWould you like\nto rate it?";
		}
		else if (AppModel._data._likeState == LikeState.Yes && AppModel._data._reviewState == ReviewState.No)
		{
			_description.text = "Good game this.\nWould you like\nto rate it?";
		}
	}

	public void Yes()
	{
		if (AppModel._data._likeState == LikeState.Unset)
		{
			AppModel._data._likeState = LikeState.Yes;
			UpdateDescription();
		}
		else if (AppModel._data._likeState == LikeState.No)
		{
			AppModel._data._reviewState = ReviewState.Yes;
			HideReview();	
		}
		else if (AppModel._data._likeState == LikeState.Yes)
		{
			AppModel._data._reviewState = ReviewState.Yes;
			HideReview();
		}
	}

	public void No()
	{
		if (AppModel._data._likeState == LikeState.Unset)
		{
			AppModel._data._likeState = LikeState.No;
			UpdateDescription();
		}
		else if (AppModel._data._likeState == LikeState.No)
		{
			AppModel._data._reviewState = ReviewState.Never;
			HideReview();	
		}
		else if (AppModel._data._likeState == LikeState.Yes)
		{
			// Declining once sets No and stamps _lastReviewRequest with the current time;
			// declining again after a No makes it Never.
			if (AppModel._data._reviewState == ReviewState.No)
			{
				AppModel._data._reviewState = ReviewState.Never;
			}
			else
			{
				AppModel._data._lastReviewRequest = DateTime.Now;
				AppModel._data._reviewState = ReviewState.No;
			}
			
			HideReview();
		}
	}

	/// <summary>
	/// Runs after the review state is set, so a Yes after a dislike sends feedback and a Yes after
	/// a like opens the store; No answers only close the dialog.
	/// </summary>
	private void HideReview()
	{
		_backdrop.SetActive(false);

		if (AppModel._data._likeState == LikeState.No && AppModel._data._reviewState == ReviewState.Yes)
		{
			SendFeedbackEmail();
		}
		else if (AppModel._data._likeState == LikeState.Yes && AppModel._data._reviewState == ReviewState.Yes)
		{
			Application.OpenURL ("market://details?id=com.example.treegame");
		}
	}

	private void SendFeedbackEmail()
	{
		string email = "feedback@studio.example";
		string subject = MyEscapeURL("Rocket Pants feedback");
		string body = MyEscapeURL("");

		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	/// <summary>
	/// Form-style escaping turns spaces into '+', which this swaps for %20; for example, the
	/// subject becomes Rocket%20Pants%20feedback.
	/// </summary>
	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
