/*
 * Drives the Animator on the same object through triggers: Correct or Incorrect for a guess
 * result, and Open on Reset.
 */
using UnityEngine;

public class UI_Bag_Counter : MonoBehaviour {

    private Animator _animator;

    void Awake () {

        _animator = GetComponent<Animator>();
    }

    public void MakeGuess(bool isCorrect) {

        if (isCorrect) {
            _animator.SetTrigger("Correct");
        }
        else {
            _animator.SetTrigger("Incorrect");
        }
    }

    public void Reset() {

        _animator.SetTrigger("Open");
    }

}
