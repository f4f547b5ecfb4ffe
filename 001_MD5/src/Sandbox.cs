/*
 * A test scene helper that clears every saved PlayerPrefs key on start. It gathers the
 * BoneAnimation of four named scene objects into one list and sets them all to idle on the first
 * frame. Each public method applies one animation name to every gathered pet at once. Those
 * methods only walk the list, so calling one before Start has run does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;

public class Sandbox : MonoBehaviour {

    /// <summary>
    /// Update clears this flag the first time it runs, so idle starts exactly once, after Start has
    /// filled _pets.
    /// </summary>
    bool ft = true;

	void Start () {
        // Removes every saved PlayerPrefs key for the whole game on each start, not only keys this
        // class uses.
        PlayerPrefs.DeleteAll();
        Debug.Log("deleted all playerprefs");
        // Each lookup needs an active scene object of exactly this name carrying a BoneAnimation.
        // GameObject.Find returns null when there is none, and the chained GetComponent then
        // throws, so the remaining pets are not added.
        _pets.Add(GameObject.Find("Foxsp").GetComponent<BoneAnimation>());
        _pets.Add(GameObject.Find("Pug").GetComponent<BoneAnimation>());
        _pets.Add(GameObject.Find("Puldo").GetComponent<BoneAnimation>());
        _pets.Add(GameObject.Find("York").GetComponent<BoneAnimation>());
	
    }

    /// <summary>
    /// Filled once in Start in the order Foxsp, Pug, Puldo, York; every action method below walks
    /// it in that order.
    /// </summary>
    IList<BoneAnimation> _pets = new List<BoneAnimation>();

	void Update () {
        if (ft)
        {
            ft = false;

            foreach (var pet in _pets)
            {
                pet.Play("idle");
            }
        }
    }

    /// <summary>
    /// This method and the other action methods switch clips with CrossFade; only Stand and the
    /// first-frame idle call Play.
    /// </summary>
    public void Walk()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("walk");
        }
    }

    /// <summary>
    /// Unlike its neighbours, switches every pet with Play rather than CrossFade.
    /// </summary>
    public void Stand()
    {
        foreach (var pet in _pets)
        {
            pet.Play("stand");
        }
    }

    public void Idle()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("idle");
        }
    }

    public void GivePaw()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("givepaw");
        }
    }

    public void Sit()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("sit");
        }
    }

    public void Sleep()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("sleep");
        }
    }

    public void Shampoo()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("shampoo");
        }
    }

    public void Run()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("run");
        }
    }

    public void PlayDead()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("playdead");
        }
    }

    public void Poo()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("poo");
        }
    }

    public void Pee()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("pee");
        }
    }

    public void Blink()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("blink");
        }
    }

    public void Remedy()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("remedy");
        }
    }

    public void Eat()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("eat");
        }
    }

    public void Drink()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("drink");
        }
    }

    public void Jump()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("jump");
        }
    }

    public void Laydown()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("laydown");
        }
    }

    public void Play()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("play");
        }
    }

    /// <summary>
    /// The face methods follow the same pattern with clip names carrying a face_ prefix.
    /// </summary>
    public void FaceStand()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_stand");
        }
    }

    public void FaceCheerful()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_cheerful");
        }
    }

    public void FaceHappy()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_happy");
        }
    }

    public void FaceSad()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_sad");
        }
    }

    public void FaceAngry()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_angry");
        }
    }

    public void FaceBored()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_bored");
        }
    }

    public void FaceSick()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_sick");
        }
    }

    public void FaceAstonished()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_astonished");
        }
    }

    public void FaceSleep()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_sleep");
        }
    }

    public void FaceDead()
    {
        foreach (var pet in _pets)
        {
            pet.CrossFade("face_dead");
        }
    }
}
