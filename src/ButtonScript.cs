/*
 * Turns TouchScript press, release and drag gestures into Animator triggers for a 2D button, and
 * switches the label between colour and grayscale materials according to _enabled. Gesture
 * handlers are attached in OnEnable and removed in OnDisable. OnClick and OnDisabled each play
 * their own clip, and only OnClick invokes _onClick.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{
	public UnityEvent _onClick;
	public bool _enabled = true;
	public Material _colorMaterial;
	public Material _grayscaleMaterial;
	public AudioClip _enabledAudio;
	public AudioClip _disabledAudio;
	
	private BoxCollider2D buttonCollider;
	private Animator animator;
	private AudioSource audioSource;
	private Text buttonLabel;
	/// <summary>
	/// pressStarted records that the touch began on this button; isPressed tracks whether the
	/// button currently shows as pressed.
	/// </summary>
	private bool pressStarted;
	private bool isPressed;
	
	// Animation hashes
	private int pressHash = Animator.StringToHash("Press");
	private int releaseHash = Animator.StringToHash("Release");
	private int cancelHash = Animator.StringToHash("Cancel");
	private int enabledHash = Animator.StringToHash("Enabled");
	
	//---Unity Methods---
	
	private void Awake()
	{
		buttonCollider = GetComponent<BoxCollider2D>();
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		buttonLabel = GetComponentInChildren<Text>();
	}
	
	private void OnEnable()
	{
		GetComponent<PressGesture>().Pressed += PressedHandler;
		GetComponent<ReleaseGesture>().Released += ReleasedHandler;
		GetComponent<TransformGesture>().StateChanged += PannedHandler;
		
		// Syncs the visuals on every enable. Code that changes _enabled later must call
		// SetGrayscale itself.
		SetGrayscale();
	}
	
	private void OnDisable()
	{
		GetComponent<PressGesture>().Pressed -= PressedHandler;
		GetComponent<ReleaseGesture>().Released -= ReleasedHandler;
		GetComponent<TransformGesture>().StateChanged -= PannedHandler;
	}
	
	//---Private Methods---
	
	private void PressedHandler(object sender, EventArgs e)
	{
		if (!isPressed)
		{
			animator.SetTrigger(pressHash);
			isPressed = true;
			pressStarted = true;
		}
	}
	
	private void ReleasedHandler(object sender, EventArgs e)
	{
		// Release is animated only while the button is still shown pressed, so a press already
		// cancelled by dragging off plays no Release.
		if (isPressed)
		{
			animator.SetTrigger(releaseHash);
			isPressed = false;
			pressStarted = false;
		}
	}
	
	private void PannedHandler(object sender, EventArgs e)
	{
		var gesture = sender as TransformGesture;
		TouchScript.Hit.TouchHit hit;
		gesture.GetTargetHitResult(out hit);
		
		// Dragging off the collider cancels the pressed look but keeps pressStarted, so dragging
		// back onto the button presses it again.
		if (hit.RaycastHit2D.collider != buttonCollider && isPressed)
		{
			animator.SetTrigger(cancelHash);
			isPressed = false;
		}
		
		if (hit.RaycastHit2D.collider == buttonCollider && !isPressed && pressStarted)
		{
			animator.SetTrigger(pressHash);
			isPressed = true;
		}
	}
	
	//---Public Methods---
	
	public void SetGrayscale()
	{
		animator.SetBool(enabledHash, _enabled);
		buttonLabel.material = _enabled ? _colorMaterial : _grayscaleMaterial;
	}
	
	public void OnClick()
	{
		audioSource.Stop();
		audioSource.clip = _enabledAudio;
		audioSource.Play();
		
		_onClick.Invoke();
	}
	
	public void OnDisabled()
	{
		audioSource.Stop();
		audioSource.clip = _disabledAudio;
		audioSource.Play();
	}
}
