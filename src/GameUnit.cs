using System;
using System.Collections;
using UnityEngine;

public class GameUnit : NaviUnit
{
    public int StartHitpoints;
    public string Name;
    public string LocalizedName;
    public string Description;
    public string[] Quotes;
    public Texture2D Image;
    public Vector3 HitEffectOffset = Vector3.up * 2f;
    public GameObject HitEffect;
    public GameObject SpawnEffect;
    public GameObject DeathEffect;
    public float DeathEffectStartDelay = 2f;
    public float DeathEffectEndDelay = 2f;
    public bool HideWhenKilled;
    public bool FadeWhenKilled;
    public float FadeTimeWhenKilled;
    public float FadeTimeDelayWhenKilled;
    public UnitType Type;
    public GameObject GhostPrefab;

    [SerializeField]
    private string _sfxId_Hit;
    
    [SerializeField]
    private string _sfxId_Killed;
    
    [SerializeField]
    private string _sfxId_Spawned;
    
    private int _hitpoints;

    public GameObject HealthPrefab;
    private GameObject _healthRoot;
    private UILabel _health;
    
    public event Action<GameUnit> HitpointsChanged;
    public event Action<GameUnit> Damaged;
    public event Action<GameUnit> Killed;

    /// 
    /// The player owning this unit. By default, any unit has no owner.
    /// 
    public GamePlayer Owner { get; set; }
    
    public HUDText HUDText { get; set; }

    /// 
    /// Whether the unit is shielded against attacks. Units that are shielded will flash
    /// a "shielded" message when attack messages are sent.
    /// 
    public bool IsShielded { get; set; }

    /// 
    /// Quaternion that rotates the unit in the default "forward" direction
    /// 
    public Quaternion ForwardRotation
    {
        // Side 2 faces the opposite way, rotated 180 degrees about Y.
        get { return Owner.PlayerSide == 1 ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 180f, 0); }
    }

    /// 
    /// Quaternion that rotates the unit in the default/opposite "backward" direction
    /// 
    public Quaternion BackwardRotation
    {
        get { return Owner.PlayerSide == 1 ? Quaternion.Euler(0, 180f, 0f) : Quaternion.Euler(0, 0, 0); }
    }

    /// 
    /// Simple vector indicating forward for the unit.
    /// 
    public Vector3 Forward
    {
        get { return Owner.PlayerSide == 1 ? Vector3.right : Vector3.left; }
    }

    /// 
    /// The unit's current hitpoints. Invokes the HitpointsChanged event when modified.
    /// 
    public int Hitpoints
    {
        get { return _hitpoints; }
        set
        {
            // Setting the same value fires no event.
            if (_hitpoints != value)
            {
                _hitpoints = value;
                OnHitpointsChanged();
            }
        }
    }

    /// 
    /// Whether the unit has been killed, which means it has hitpoints lower than or equal to zero
    /// 
    public bool IsKilled { get; set; }

    /// 
    /// Whether the unit has died which means it has entered the OnKilled state and has destroyed its prefab.
    /// 
    public bool IsDead { get; set; }

    /// 
    /// Whether the unit is rotating to face another direction.
    /// 
    public bool IsRotating { get; private set; }
    
    /// 
    /// Which unit the unit was attacked by. Resets when the player's turn ends.
    /// 
    public object AttackedBy { get; set; }

    /// 
    /// Called when the player's turn starts
    /// 
    public virtual void OnPlayerTurnStarted() { }

    /// 
    /// Called when the player's turn ends
    /// 
    public virtual void OnPlayerTurnEnded()
    {
        AttackedBy = null;
    }

    /// 
    /// Damages the unit and reduces its hitpoints
    /// 
    /// Points of damage to do (ignores < 0)
    /// True if damaged was done
    public bool Damage(int damage)
    {
        // units which are shielded show a "shielded" message when attacked
        if (IsShielded)
        {
            if (HUDText != null)
            {
                HUDText.Add(Localization.Get("HUD_SHIELDED"), Color.red, 0f);
            }
            return false;
        }

        if (damage <= 0 || IsKilled)
        {
            return false;
        }

        // Damage is capped at the remaining hitpoints. With 3 hitpoints and 5 damage, 3 is shown
        // and subtracted.
        if (damage > Hitpoints)
        {
            damage = Hitpoints;
        }

        Hitpoints -= damage;
        
        if (HUDText != null)
        {
            HUDText.Add(-damage, Color.red, 0f);
        }
        
        if (HitEffect != null)
        {
            Instantiate(HitEffect, transform.position + HitEffectOffset, Quaternion.identity);
        }
        
        if (!string.IsNullOrEmpty(_sfxId_Hit))
        {
            PlaySoundTrigger.PlaySoundEvent(_sfxId_Hit);
        }

        if (Damaged != null)
        {
            Damaged(this);
        }

        // Kill is called after the Damaged event, so handlers still see the unit as not killed.
        if (Hitpoints <= 0)
        {
            Kill();
        }

        return damage > 0;
    }

    /// 
    /// Heals the unit and adds hitpoints
    /// 
    /// Hitpoints to add (ignores  0, IsKilled)
    /// True if healed
    public bool Heal(int amount)
    {
        if (amount <= 0 || IsKilled)
        {
            return false;
        }

        // No upper limit. Healing can raise hitpoints above StartHitpoints.
        Hitpoints += amount;

        if (HUDText != null)
        {
            HUDText.Add(amount, Color.green, 0f);
        }

        return amount > 0;
    }

    /// 
    /// Stuns (paralyzes) the unit.
    /// Can be overridden in derived classes.
    /// 
    public virtual void Stun() { }

    /// 
    /// Explicitly kills the unit without inflicting damage. This can be called
    /// by a derived class, for example, when self-destructing.
    /// 
    public void Kill()
    {
        if (IsKilled)
        {
            return;
        }

        // IsKilled is set before Hitpoints changes, so HitpointsChanged handlers already see the
        // unit as killed, and a second Kill call returns early.
        IsKilled = true;
        Hitpoints = 0;
        // The death sequence runs over time. The unit is removed from its node and owner right
        // away, but the GameObject is destroyed only at the end of OnKilled.
        StartCoroutine(OnKilled());

        if (Node != null)
        {
            Node.Units.Remove(this);
        }

        if (Owner != null)
        {
            Owner.Units.Remove(this);
        }

        // propagate event
        if (OnUnitEvent != null)
        {
            OnUnitEvent(this, NaviUnit.UnitEvent.OnDestroy);
        }
    }

    /// 
    /// Rotates the unit back to its default orientation (which is depends on the owner)
    /// 
    /// Time to complete the rotation
    /// Delay before starting the rotation
    public void ResetRotation(float time = 1.0f, float delay = 1f)
    {
        Rotate(ForwardRotation, time, delay);
    }

    /// 
    /// Rotates the unit to face the target transform
    /// 
    /// Target to look at
    /// Time to complete the rotation
    /// Delay before starting the rotation
    public void LookAt(Transform target, float time = 1f, float delay = 0f)
    {
        var lookAt = (target.position - transform.position);
        if (lookAt != Vector3.zero)
        {
            Rotate(Quaternion.LookRotation(lookAt), time, delay);
        }
    }

    /// 
    /// Starts a task to rotate the unit over time
    /// 
    /// Destination angle
    /// Time in seconds to reach destination rotation
    /// Delay before starting the rotation
    public void Rotate(Quaternion rotation, float time, float delay)
    {
        StartCoroutine(RotateRoutine(rotation, time, delay));
    }

    public virtual void Reset()
    {
        if (_health == null || Owner == null)
        {
            return;
        }
        var localPosition = _health.transform.localPosition;
        // Forward.x is +1 or -1, so the label sits 25 units toward the side the unit faces.
        localPosition.x = Forward.x * 25; // place the health label just above the unit image
        _health.transform.localPosition = localPosition;
    }

    protected virtual IEnumerator OnKilled()
    {
        if (_healthRoot != null)
        {
            Destroy(_healthRoot);
        }
        if (!string.IsNullOrEmpty(_sfxId_Killed))
        {
            PlaySoundTrigger.PlaySoundEvent(_sfxId_Killed);
        }
        if (HideWhenKilled)
        {
            var renderers = GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                foreach (var r in renderers)
                {
                    r.enabled = false;
                }

            }
        }
        if (FadeWhenKilled)
        {
            if (FadeTimeDelayWhenKilled > 0f)
            {
                yield return new WaitForSeconds(FadeTimeDelayWhenKilled);
            }
            var renderers = GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                foreach (var r in renderers)
                {
                    // The shader is switched to a transparent one so the alpha tween can fade the
                    // object. The alpha is reset to fully opaque first.
                    r.material.shader = Shader.Find("Transparent/Diffuse");

                    var colorBeforeFade = r.material.color;
                    colorBeforeFade.a = 1f;
                    r.material.color = colorBeforeFade;
                    TweenAlpha.Begin(r.gameObject, this.FadeTimeWhenKilled, 0f, 0f);
                }
            }
            // The death effect waits until the fade has finished.
            yield return new WaitForSeconds(FadeTimeWhenKilled);
        }
        if (DeathEffect != null)
        {
            if (DeathEffectStartDelay > 0f)
            {
                yield return new WaitForSeconds(DeathEffectStartDelay);
            }

            var deathEffect = Instantiate(DeathEffect, transform.position, Quaternion.identity) as GameObject;
            if (deathEffect != null && deathEffect.GetComponent<NaviUnit>())
            {
                // A death effect that is itself a NaviUnit is placed on the dead unit's node.
                deathEffect.GetComponent<NaviUnit>().LinkWith(Node);
            }

            if (DeathEffectEndDelay > 0f)
            {
                yield return new WaitForSeconds(DeathEffectEndDelay);
            }
        }
        // IsDead and the Killed event come only after every delay, just before the object is
        // destroyed.
        IsDead = true;
        if (Killed != null)
        {
            Killed(this);
        }

        Destroy(gameObject);
    }

    private void OnHitpointsChanged()
    {
        if (_health != null)
        {
            _health.text = string.Format("{0}", Hitpoints);
        }
        if (HitpointsChanged != null)
        {
            HitpointsChanged(this);
        }
    }

    private IEnumerator RotateRoutine(Quaternion rotation, float timeInSeconds, float delay)
    {
        IsRotating = true;
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        var timeLeft = timeInSeconds;
        var startRotation = transform.rotation;
        while (timeLeft > 0f)
        {
            // Interpolation runs from 0 to nearly 1 and the loop stops once the time is used up;
            // the target itself is set after it. A time of 0 skips the loop.
            transform.rotation = Quaternion.Lerp(startRotation, rotation, 1f - timeLeft / timeInSeconds);
            timeLeft -= Time.deltaTime;
            yield return null;
        }
        transform.rotation = rotation;
        IsRotating = false;
    }

    /// 
    /// Initializes and populates this unit.
    /// 
    public virtual void Start()
    {
        if (Game.Controller == null)
        {
            return;
        }

        // fix rotation
        if (Owner != null)
        {
            transform.localRotation = this.ForwardRotation;
        }

        // create the health label
        _hitpoints = StartHitpoints;
        _healthRoot = NGUITools.AddChild(HUDRoot.go, this.HealthPrefab);

        UIFollowTarget follow = _healthRoot.AddComponent<UIFollowTarget>();
        follow.target = transform;
        follow.gameCamera = Camera.main;
        follow.uiCamera = Game.Controller.UI.GetComponentInChildren<Camera>();
        _health = _healthRoot.GetComponentInChildren<UILabel>();

        // colorize the health label
        if (Owner != null)
        {
            // FactionID is treated as 1-based. Requires the owner's Warlord to be set.
            this._health.effectColor = Game.Controller.UI.FactionHUDColors[Owner.Warlord.FactionID - 1];
        }
        OnHitpointsChanged();

        if (SpawnEffect != null)
        {
            Instantiate(SpawnEffect, transform.position, transform.localRotation);
        }

        Reset();

        // Node must already be linked here. A rune effect on the tile is applied to units spawned
        // onto it.
        if (Node.RuneEffect != null)
        {
            Node.RuneEffect.Apply(this);
        }
        if (!string.IsNullOrEmpty(_sfxId_Spawned))
        {
            PlaySoundTrigger.PlaySoundEvent(_sfxId_Spawned);
        }
    }

    public virtual void OnDestroy()
    {
        // Destroy the hud text label after a while
        if (this.HUDText != null)
        {
            Destroy(this.HUDText.gameObject, 3f);
        }
    }
}
