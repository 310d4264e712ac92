/*
 * Tracks whether a networked player has been hit by a laser and how long they have survived. A hit
 * enters through GotHit, which is either called directly or runs as the hook of hitted_sync. The
 * owning client reports the hit to the server by command, or the server sets the flag itself. Once
 * hitted_sync is true, that instance disables movement and plays the death animation and sound.
 * The server adds to timeSurvived while the minigame is vulnerable, and Reset revives a player who
 * was hit.
 */
using System;
using UnityEngine;
using Cinemachine;
using Mirror;

public class LaserHitted : NetworkBehaviour,ChromeTabActiveChecker.ChromeTabActiveChange
{
    private bool hitted;
    [SyncVar(hook = nameof(GotHit))]
    public bool hitted_sync;
    private AudioSource audioSource;
    [SyncVar] public float timeSurvived;
    /// <summary>
    /// The owning client sets this from its browser tab state; when it is false, only a server
    /// instance registers that player's hit.
    /// </summary>
    [SyncVar] public bool clientSideCalculation=true;

    public void Reset()
    {
        playAnimationInChild("IdleRun");
        gameObject.GetComponent<CharacterController>().enabled = true;
        gameObject.GetComponent<PlayerMovementNoCamera>().enabled = true;

        // Only a player who was hit is respawned; the server clears the flag, and sync carries the
        // change to clients.
        if (!hitted_sync)
        {
            return;
        }
        if (isServer)
        {
            hitted_sync = false;
        }

        gameObject.GetComponent<LobbyClient>().Spawn();
    }

    void Start()
    {
        if (isServer)
        {
            clientSideCalculation = true;
        }

        // Only the owning client knows its tab state, so it reports that state to the server at
        // start.
        if (isLocalPlayer)
        {
            changeClientSideCalculation(ChromeTabActiveChecker.tabIsActive);
        }


        audioSource = GetComponent<AudioSource>();
        Reset();
    }

    public void GotHit(bool oldValue = false, bool newValue = false)
    {
        if (!LaserMinigame.vulnerable)
        {
            return;
        }
        
        // Ignores changes to false from the hook, so clearing the flag in Reset does not trigger a
        // death.
        if (!newValue)
        { 
            return; 
        }
        
        if (!hitted_sync)
        {

            if (clientSideCalculation || isServer)
            {
                // The owning client only asks the server by command, so hitted_sync stays false
                // here until the sync arrives and the hook runs again with it set.
                if (isLocalPlayer)
                {
                    hitUpdate(true);
                }
                else if (isServer)
                {
                    Debug.Log("Player got hit by server side calculation");
                    hitted_sync = true;
                }
            }
            
            
        }else
        {
            Debug.Log("Hitted_sync already updated to true");
        }

        // Effects run only once the flag is actually true, for example right after the server's
        // own write or in the hook after sync.
        if (!hitted_sync)
        {
            return;
        }
        
        gameObject.GetComponent<PlayerMovementNoCamera>().enabled = false;
        gameObject.GetComponent<CharacterController>().enabled = false;
        playAnimationInChild("Flying Back Death",true);
        playDeathSound();
       
    }

    [Command]
    private void hitUpdate(bool hit)
    {
        hitted_sync = hit;
    }

    private void playAnimationInChild(string animation,bool rootMotion = false)
    {
        try
        {
            var anim = gameObject.transform.GetComponentInChildren<Animator>();
            anim.Play(animation);
            anim.applyRootMotion = rootMotion;
        }
        catch (Exception)
        {
            Debug.LogWarning("Couldnt update animator to laser hit");
        }

    }

    private void playDeathSound()
    {
        if (audioSource != null)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }

            audioSource.Play();
        }

    }

    void Update()
    {
        if (isServer)
        {

            if (LaserMinigame.vulnerable)
            {
                // Players who were hit stop accumulating time, so timeSurvived ranks how long each
                // one stayed alive.
                if (!hitted_sync)
                {
                    timeSurvived += Time.deltaTime;
                }
                
            }

        }
    }

    [Command]
    private void changeClientSideCalculation(bool c)
    {
        clientSideCalculation = c;
        Debug.LogWarning("Changed calculation side to " + c);
    }

    public void OnTabActiveStateChange(bool state)
    {
        if (isLocalPlayer)
        {
            changeClientSideCalculation(state);
        }
    }
}
