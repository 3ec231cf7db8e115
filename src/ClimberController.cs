/*
 * Controls the climber through two linked state machines: the side (Left, Right, or Switching
 * between them) and the rocket (Idle, Starting, Flying, Stopping). Touch handlers and Update start
 * transitions that lerp the transform between snapshot endpoints over per-level times. A switch or
 * rocket request waits in a flag until the other machine allows it. An obstacle contact ends the
 * run in KillPlayer, which hands the body to physics, adds run totals to AppModel._data and
 * reports achievements and the high score.
 */
using Spine.Unity;
using System;
using System.Collections;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ClimberController : MonoBehaviour
{
    public string _obstacleLayer;
    public string _coinLayer;
    public string _uiLayer;
    public string _playerLayer;
    public GameObject _fireParticles;
    public GameObject _smokeParticles;
    public GameObject _continueHint;
    public GameController _gameController;
    public CombinedSkin _skin;
    public Transform _rightTransform;
    public Transform _rightRocketTransform;
    public Transform _leftTransform;
    public Transform _leftRocketTransform;
    public AudioSource _rocketAudio;
    public RandomSound _branchSound;
    public RandomSound _deathSound;
    public RandomSound[] _switchSounds;
    public GameObject _reviewBackdrop;
    private Rigidbody2D body;
    private BoxCollider2D boxCollider;
    private Animator parentAnimator;
    private Animator continueHintAnimator;
    private ClimberSide side;
    private ClimberSide previousSide;
    private RocketState rocketState;
    private ParticleSystem fireParticleSystem;
    private ParticleSystem smokeParticleSystem;
    private float rocketTime;
    private float rocketStartTime;
    private float transitionStart;
    private Transform start;
    private Transform end;
    private bool isTouching;
    private ClimberSide touchSide;
    private bool switchWaiting;
    private bool rocketWaiting;
    private int switchesLeftUntilSound;
    private bool waitingToContinue;
    private bool continueFadingIn;
    private float continueFadeStart;
    private int deathCount;
    private SkeletonAnimation skeletonAnimation;
    
    // Switch time values
    private readonly float[] _switchTimes = { 0.0f, 0.4f, 0.3f, 0.2f, 0.1f, 0.04f };
    private readonly float[] _rocketTimes = { 0.0f, 0.5f, 0.35f, 0.3f, 0.25f, 0.2f };
    
    // Animation hashes
    private float continueFadeTime = 1f;
    private int showHash = Animator.StringToHash("Show");
    private int hideHash = Animator.StringToHash("Hide");
    private int shakeHash = Animator.StringToHash("Shake");

    //---Unity Methods---

    private void Start()
    {
        previousSide = side = ClimberSide.Left;
        rocketState = RocketState.Idle;
        
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        body = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        parentAnimator = Camera.main.GetComponent<Animator>();
        continueHintAnimator = _continueHint.GetComponent<Animator>();
        // These bare objects hold only the start and end poses of the current lerp. StartRocket
        // and StopRocket copy the climber's own moving transform into start, so the endpoints must
        // be snapshots.
        start = new GameObject().transform;
        end = new GameObject().transform;

        _fireParticles.GetComponent<Renderer>().sortingLayerName = "Obstacles";
        fireParticleSystem = _fireParticles.GetComponent<ParticleSystem>();

        _smokeParticles.GetComponent<Renderer>().sortingLayerName = "Obstacles";
        smokeParticleSystem = _smokeParticles.GetComponent<ParticleSystem>();

        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(_playerLayer), LayerMask.NameToLayer(_uiLayer), true);
        ResetSwitchSound();
        ResetClimber();
    }
    
    public void HandleTouchStart(ClimberSide touchStartSide)
    {
        isTouching = true;
        touchSide = touchStartSide;
        
        // The first touch after a continue resumes climbing, hides the hint and restarts the
        // music. The same touch is then also handled below as a normal switch or rocket touch.
        if (waitingToContinue)
        {
            StartClimbing();
            waitingToContinue = false;
            continueHintAnimator.SetTrigger(hideHash);
            _gameController.StartMusic();
        }
        else if (AppModel._tutorialVisible)
        {
            TutorialController.HideTutorial();
        }
        
        // During a switch, a touch only records isTouching and touchSide, which
        // UpdateSwitchTransition checks on arrival. An opposite-side touch switches at once if the
        // rocket is Idle and otherwise waits in switchWaiting; a same-side touch fires the rocket.
        if (side != ClimberSide.Switching)
        {
            if (side != touchStartSide)
            {
                if (rocketState == RocketState.Idle)
                {
                    SwitchSide();
                }
                else
                {
                    switchWaiting = true;
                }
            }
            else
            {
                StartRocket();
            }
        }
    }
    
    public void HandleTouchEnd()
    {
        isTouching = false;
        
        // A rocket already Stopping is left to finish its return; only a Starting or Flying rocket
        // is reversed.
        if (rocketState == RocketState.Starting || rocketState == RocketState.Flying)
        {
            StopRocket();
        }
    }
    
    private void Update()
    {
        if (AppModel._alive)
        {
            if (!waitingToContinue)
            {
                AppModel._currentSpeed = AppModel.GetCurrentSpeed();
            }
            
            // Stopping here as well as in HandleTouchEnd pulls the rocket back on any frame in
            // which no touch is held.
            if (!isTouching)
            {
                if (rocketState == RocketState.Starting || rocketState == RocketState.Flying)
                {
                    StopRocket();
                }
            }
            
            if (side == ClimberSide.Switching)
            {
                UpdateSwitchTransition();
            }
            
            if (rocketState == RocketState.Starting || rocketState == RocketState.Stopping)
            {
                UpdateRocketTransition();
            }
            
            // This order matters. A rocket that reaches Idle in UpdateRocketTransition lets a
            // queued switch start in the same frame. A rocket queued on arrival from a switch
            // fires once side is no longer Switching.
            if (rocketState == RocketState.Idle && switchWaiting)
            {
                switchWaiting = false;
                SwitchSide();
            }
            
            if (side != ClimberSide.Switching && rocketWaiting)
            {
                rocketWaiting = false;
                StartRocket();
            }
        }
        
        if (continueFadingIn)
        {
            // Mathf.Lerp clamps its fraction to 0..1, so alpha rises from 0 to 1 over
            // continueFadeTime and then holds. This runs whether or not the climber is alive.
            skeletonAnimation.skeleton.a = Mathf.Lerp(0f, 1f, (Time.time - continueFadeStart) / continueFadeTime);
            
            if (Time.time > continueFadeStart + continueFadeTime)
            {
                continueFadingIn = false;
            }
        }
    }
    
    //---Public Methods---
    
    public void StartClimbing()
    {
        AppModel._alive = true;
        AppModel._currentSpeed = AppModel.GetCurrentSpeed();
        
        // Clearing the name before setting it makes "Climb" a change from the current name, so the
        // animation restarts over the setup pose. The same pattern is repeated wherever the
        // animation changes.
        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.AnimationName = null;
        skeletonAnimation.AnimationName = "Climb";
        
        skeletonAnimation.skeleton.a = 1;
    }
    
    public void GetReadyForContinue()
    {
        skeletonAnimation.skeleton.a = 0f;
        continueFadeStart = Time.time;
        continueFadingIn = true;
        
        // After a death mid-switch, side is Switching, so the climber is put back on the side it
        // was leaving.
        if (side != ClimberSide.Switching)
        {
            ResetClimber(side);
        }
        else
        {
            ResetClimber(previousSide);
        }
        
        waitingToContinue = true;
        // This must follow ResetClimber, which zeroes the value. It lets the next KillPlayer add
        // only the distance run since this continue: dying at 80, continuing, then dying at 95
        // adds 15.
        AppModel._distanceAtLastDeath = AppModel._currentDistance;
        StartCoroutine(ShowContinueHint());
    }
    
    private IEnumerator ShowContinueHint()
    {
        yield return new WaitForSeconds(3.0f);
        if (waitingToContinue)
        {
            continueHintAnimator.SetTrigger(showHash);
        }
    }
    
    public void ResetClimber(ClimberSide resetSide = ClimberSide.Left)
    {
        // Undoes the ragdoll set up by KillPlayer: the body returns to kinematic, non-trigger and
        // motionless, and rocket time and queued actions are cleared. A resetSide of Switching
        // copies no transform.
        boxCollider.isTrigger = false;
        body.isKinematic = true;
        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        side = resetSide;
        rocketState = RocketState.Idle;
        rocketTime = 0.0f;
        _fireParticles.SetActive(false);
        _smokeParticles.SetActive(false);
        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.AnimationName = null;
        skeletonAnimation.AnimationName = "Default";
        _skin.CombineSkins();
        AppModel._distanceAtLastDeath = 0.0f;
        switchWaiting = false;
        rocketWaiting = false;
        
        if (resetSide == ClimberSide.Left)
        {
            CopyTransform(transform, _leftTransform);
        }
        else if (resetSide == ClimberSide.Right)
        {
            CopyTransform(transform, _rightTransform);
        }
    }
    
    //---Private Methods---
    
    private void OnTriggerEnter2D(Collider2D collider)
    {
        var otherGO = collider.gameObject;
        
        // Obstacle contacts still shake branches while the dead body falls, but coins are
        // collected only while alive.
        if (otherGO.layer == LayerMask.NameToLayer(_obstacleLayer))
        {
            if (AppModel._alive)
            {
                KillPlayer(otherGO);
            }
            ShakeBranch(otherGO);
        }
        else if (otherGO.layer == LayerMask.NameToLayer(_coinLayer) && AppModel._alive)
        {
            PickupCoin(otherGO);
        }
    }
    
    private void ShakeBranch(GameObject obstacle)
    {
        // DontRequireReceiver lets obstacles without StartShake pass silently. PickupCoin uses
        // SendMessage's default, which requires a receiver.
        obstacle.SendMessage("StartShake", SendMessageOptions.DontRequireReceiver);
        _branchSound.Play();
    }

    private void PickupCoin(GameObject obstacle)
    {
        obstacle.SendMessage("Pickup");
    }
    
    private void KillPlayer(GameObject obstacle)
    {
        bool showingAd = false;
        // Integer Random.Range excludes its upper bound, so the magnitude is 40 to 59. The body is
        // pushed along -right with positive spin on the left, along +right with negative spin on
        // the right, and only spun mid-switch.
        var torque = UnityEngine.Random.Range(40, 60);
        AppModel._climberDeathPosition = transform.position;
        AppModel._obstacle = obstacle;
        
        body.isKinematic = false;
        boxCollider.isTrigger = true;
        
        if (side == ClimberSide.Left)
        {
            body.AddForce(transform.right * -torque);
            body.AddTorque(torque);
        }
        else if (side == ClimberSide.Right)
        {
            body.AddForce(transform.right * torque);
            body.AddTorque(-torque);
        }
        else
        {
            body.AddTorque(torque);
        }
        
        // A rocket still in use is timed up to now, so its flight is included in rocketTime before
        // that total is added below.
        if (rocketState != RocketState.Idle)
        {
            StopRocketTimer();
        }
        
        AppModel._currentSpeed = 0;
        AppModel._alive = false;
        // Only the stretch run since the last continue is added. rocketTime holds flight time
        // accumulated since the last ResetClimber.
        AppModel._data._totalDistance += AppModel._currentDistance - AppModel._distanceAtLastDeath;
        AppModel._data._totalRocketTime += rocketTime;
        
        _rocketAudio.Stop();
        _fireParticles.SetActive(false);
        _smokeParticles.SetActive(false);
        _deathSound.Play();

        skeletonAnimation.AnimationName = "Death";
        _skin.CombineSkins();
        parentAnimator.SetTrigger(shakeHash);
        
        // Only deaths past 10 units without the no-ads purchase are counted. On the third or later
        // counted death, if an ad is ready, _showAd is set and the count restarts; otherwise the
        // count carries forward.
        if (!AppModel._data._noAdsPurchased && AppModel._currentDistance > 10.0f)
        {
            deathCount++;
            
            if (UnityEngine.Advertisements.Advertisement.IsReady() && deathCount >= 3)
            {
                AppModel._showAd = true;
                showingAd = true;
                deathCount = 0;
            }
        }
        
        // This is null when no review request is stored, which makes the three-day condition below
        // false.
        var timeTilRequest = AppModel._data._lastReviewRequest == null ? (TimeSpan?) null : DateTime.Now - (DateTime) AppModel._data._lastReviewRequest;
        
        // The review prompt is skipped on a death that shows an ad or falls below 50 units.
        // Otherwise it opens when the like answer is unset, when the player liked the game but
        // left review unset, or when review was declined and at least three days have passed since
        // the last request.
        if (!showingAd && AppModel._currentDistance >= 50)
        {
            if ((AppModel._data._likeState == LikeState.Unset) ||
                (AppModel._data._likeState == LikeState.Yes &&
                 AppModel._data._reviewState == ReviewState.Unset) ||
                (AppModel._data._reviewState == ReviewState.No &&
                 timeTilRequest.HasValue && timeTilRequest.Value.TotalDays >= 3))
            {
                _reviewBackdrop.SetActive(true);
            }
        }
        
        //
        // Achievements
        //
        if (AppModel._coinsCollected >= 100 && AppModel._continueCount == 0)
        {
            Social.ReportProgress(GPGSIds.achievement_spendthrift, 100.0, success => { });
        }
        
        // Each value is a stored total as a percentage of a target: a total distance of 2,500
        // against 5,000 gives 50. The callbacks are empty, so report outcomes are ignored.
        Social.ReportProgress(GPGSIds.achievement_almost_not_dead, AppModel._data._totalDistance / 5000f * 100f, success => { });
        Social.ReportProgress(GPGSIds.achievement_worth_10_sat, AppModel._data._totalCoinCount / 500f * 100f, success => { });
        Social.ReportProgress(GPGSIds.achievement_worth_1_sat, AppModel._data._totalCoinCount / 1000f * 100f, success => { });
        Social.ReportProgress(GPGSIds.achievement_worth_a_penny, AppModel._data._totalCoinCount / 5000f * 100f, success => { });
        Social.ReportProgress(GPGSIds.achievement_ouch, AppModel._data._totalContinueCount / 50f * 100f, success => { });
        Social.ReportProgress(GPGSIds.achievement_time_for_a_break, AppModel._data._totalRocketTime / 3600f * 100f, success => { });
        
        if (AppModel.RoundedDistance() >= 100)
        {
            Social.ReportProgress(GPGSIds.achievement_centurion, 100.0, success => { });
        }
        
        if (AppModel.RoundedDistance() >= 200)
        {
            Social.ReportProgress(GPGSIds.achievement_bicentennial_man, 100.0, success => { });
        }
        
        if (AppModel._currentDistance < 0.2f)
        {
            Social.ReportProgress(GPGSIds.achievement_oh_the_irony, 100.0, success => { });
        }
        
        if (AppModel._continueCount >= 5)
        {
            Social.ReportProgress(GPGSIds.achievement_five_finger_discount, 100.0, success => { });
        }
        
        //
        // Highscore
        //
        if (AppModel.RoundedDistance() > AppModel._data._highscore)
        {
            // The score is reported only when it beats the stored best, and the stored best
            // updates at once whatever the outcome. The leaderboard rank is checked in the
            // callback, and only while _gameServicesActive is set.
            Social.ReportScore(AppModel.RoundedDistance(), GPGSIds.leaderboard_global_ranking, success =>
            {
                if (AppModel._gameServicesActive)
                {
                    CheckLeaderboardPosition();
                }
            });

            AppModel._data._highscore = AppModel.RoundedDistance();
        }
        
        //
        // Analytics
        //
        RPAnalytics.TrackEvent("death");
    }
    
    private void SwitchSide()
    {
        if (side == ClimberSide.Left)
        {
            CopyTransform(start, _leftTransform);
            CopyTransform(end, _rightTransform);
        }
        
        if (side == ClimberSide.Right)
        {
            CopyTransform(start, _rightTransform);
            CopyTransform(end, _leftTransform);
        }
        
        // A switch sound plays every three to five switches, because ResetSwitchSound draws 3, 4
        // or 5. Sounds are indexed by level minus one, so level 1 uses the first clip.
        switchesLeftUntilSound--;
        previousSide = side;
        side = ClimberSide.Switching;
        transitionStart = Time.time;
        
        if (switchesLeftUntilSound <= 0)
        {
            _switchSounds[AppModel._data._currentLevel - 1].Play();
            ResetSwitchSound();
        }
    }
    
    private void UpdateSwitchTransition()
    {
        // Vector3.Lerp clamps progress at 1, so the climber lands exactly on end and the equality
        // below ends the switch. At level 2 (0.3 s), the scale flips to the end pose after 0.15 s,
        // halfway across.
        var progress = (Time.time - transitionStart) / _switchTimes[AppModel._data._currentLevel];
        transform.position = Vector3.Lerp(start.position, end.position, progress);

        if (progress > 0.5)
        {
            transform.localScale = end.localScale;
        }
        
        if (transform.position == end.position)
        {
            // The arrival side is found by comparing against the right resting position. A touch
            // still held on that side queues a rocket for Update.
            side = end.position == _rightTransform.position ? ClimberSide.Right : ClimberSide.Left;
            AppModel._climberSide = side == ClimberSide.Right ? Side.Right : Side.Left;
            
            if (isTouching && touchSide == side)
            {
                rocketWaiting = true;
            }
        }
    }
    
    private void StartRocket()
    {
        // The timer starts only from Idle, so restarting during Stopping keeps the time already
        // flown.
        if (rocketState == RocketState.Idle)
        {
            StartRocketTimer();
        }
        
        rocketState = RocketState.Starting;
        transitionStart = Time.time;
        
        _rocketAudio.Play();
        _fireParticles.SetActive(true);
        _smokeParticles.SetActive(true);
        
        if (skeletonAnimation.AnimationName != "Rocketpants")
        {
            skeletonAnimation.skeleton.SetBonesToSetupPose();
            skeletonAnimation.AnimationName = null;
            skeletonAnimation.AnimationName = "Rocketpants";
            _skin.CombineSkins();
        }

        if (side == ClimberSide.Right)
        {
            // The lerp starts from the current pose, which may be partway through a Stopping
            // return, and heads for the side's rocket pose. The particle start speeds take that
            // side's sign.
            CopyTransform(start, transform);
            CopyTransform(end, _rightRocketTransform);
            fireParticleSystem.startSpeed = -2f;
            smokeParticleSystem.startSpeed = -3f;
        }
        
        if (side == ClimberSide.Left)
        {
            CopyTransform(start, transform);
            CopyTransform(end, _leftRocketTransform);
            fireParticleSystem.startSpeed = 2f;
            smokeParticleSystem.startSpeed = 3f;
        }
    }
    
    private void StopRocket()
    {
        rocketState = RocketState.Stopping;
        transitionStart = Time.time;
        
        // Returns from wherever the rocket now is to the side's resting transform, over the
        // level's rocket time.
        if (side == ClimberSide.Right)
        {
            CopyTransform(start, transform);
            CopyTransform(end, _rightTransform);
        }
        
        if (side == ClimberSide.Left)
        {
            CopyTransform(start, transform);
            CopyTransform(end, _leftTransform);
        }
    }
    
    private void UpdateRocketTransition()
    {
        var progress = (Time.time - transitionStart) / _rocketTimes[AppModel._data._currentLevel];
        transform.position = Vector3.Lerp(start.position, end.position, progress);
        
        if (transform.position == end.position)
        {
            // Finishing Starting leaves the rocket Flying. Finishing Stopping makes it Idle,
            // closes the timer and restores the climbing animation and effects.
            rocketState = rocketState == RocketState.Starting ? RocketState.Flying : RocketState.Idle;
            
            if (rocketState == RocketState.Idle)
            {
                StopRocketTimer();
                _rocketAudio.Stop();
                _fireParticles.SetActive(false);
                _smokeParticles.SetActive(false);
                skeletonAnimation.skeleton.SetBonesToSetupPose();
                skeletonAnimation.AnimationName = null;
                skeletonAnimation.AnimationName = "Climb";
                _skin.CombineSkins();                
            }
        }
    }
    
    private void ResetSwitchSound()
    {
        switchesLeftUntilSound = UnityEngine.Random.Range(3, 6);
    }
    
    private void CopyTransform(Transform dst, Transform src)
    {
        // Copies world position but local rotation and scale. The start and end objects have no
        // parent, so for them local and world values match.
        dst.position = src.position;
        dst.localRotation = src.localRotation;
        dst.localScale = src.localScale;
    }
    
    private void StartRocketTimer()
    {
        rocketStartTime = Time.time;
    }
    
    private void StopRocketTimer()
    {
        rocketTime += Time.time - rocketStartTime;
    }
    
    private void CheckLeaderboardPosition()
    {
        // Loads one player-centred public all-time entry. Rank 10 or better grants one
        // achievement, and rank 3 or better grants the second as well.
        PlayGamesPlatform.Instance.LoadScores(GPGSIds.leaderboard_global_ranking, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>
        {
            if (data.Scores.Length > 0)
            {
                if (data.Scores[0].rank <= 10)
                {
                    Social.ReportProgress(GPGSIds.achievement_top_10_leaderboard, 100.0, success => { });
                }
                
                if (data.Scores[0].rank <= 3)
                {
                    Social.ReportProgress(GPGSIds.achievement_pat_yourself_on_the_back, 100.0, success => { });
                }
            }
        });
    }
}
