/*
 * Plays a random clip through the attached audio source while the character controller is grounded
 * and moving, spacing steps by speed so that faster movement steps more often. One endless
 * coroutine, begun by Start, either waits out the step interval or yields a single frame when
 * idle.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
public class FootstepHandler : MonoBehaviour {
   
   public AudioClip[] sounds;
   private CharacterController _controller;
   public float minInterval = 0.1f;public float maxVelocity = 8.0f;
   public float bias = 1.1f;

   void Awake() {
       _controller = GetComponent<CharacterController>();
   }

   IEnumerator Start() {
 
       while( true ) {
           float vel = _controller.velocity.magnitude;
           if( _controller.isGrounded && vel > 0.2f ) {

               // Select Random Sound
               GetComponent<AudioSource>().clip = sounds[Random.Range(0, sounds.Length)];
               // Play
               GetComponent<AudioSource>().Play();                             
               // The interval shrinks as speed rises: with the defaults it is 0.1 × 9.1 / (vel +
               // 1.1), so 0.1 s at vel 8 and about 0.43 s at vel 1.
               float interval = minInterval * ( maxVelocity + bias ) / ( vel + bias );
               yield return new WaitForSeconds(interval);
           } else {
               // Idle or airborne, it checks again next frame.
               yield return 0;
           }
       }
   }
}
