/*
 * Moves the player's rigidbody from raw input axes each physics step, unless interactions are
 * disabled, and drives left and right walk flags on the animator. On wake it places the player at
 * one fixed position, or, when customized positions are on, at the spot assigned to
 * GameManager.lastLocation.
 */
using UnityEngine;
using Fanguard.Enums;
using Fanguard.Managers;

namespace Fanguard.Player
{
    public class PlayerMovement : MonoBehaviour
    {
        public float speed = 6f;

        public Vector3 defaultStartingPosition = new Vector3(0, 3.6f, 0);
        public bool useCustomizedStartingPositions = false;
        public Vector3 airplaneStartingPosition;
        public Vector3 crossroadsStartingPosition;
        public Vector3 settlementStartingPosition;
        public Vector3 shipwreckStartingPosition;
        public Vector3 shoppingCenterStartingPosition;

        Vector3 _movement;
        Rigidbody _playerRigidbody;
        Animator _anim;

        void Awake()
        {
            _playerRigidbody = GetComponent<Rigidbody>();
            _anim = GetComponent<Animator>();

            // Runs in Awake so the player is positioned before its first physics step.
            SetStartingPosition();
        }

        void FixedUpdate()
        {
            // While interactions are off, nothing moves and the animator keeps its last flags.
            if(!GameManager.AreInteractionsEnabled())
            {
                return;
            }

            var h = Input.GetAxisRaw("Horizontal");
            var v = Input.GetAxisRaw("Vertical");

            Move(h, v);
        }

        void Move(float h, float v)
        {
            _movement.Set(h, 0f, v);
            // Normalizing keeps diagonal input as fast as straight input. Inside FixedUpdate,
            // Time.deltaTime is the fixed step, so speed 6 with a 0.02 s step moves 0.12 units.
            _movement = _movement.normalized * speed * Time.deltaTime;

            Animate(h, v);

            _playerRigidbody.MovePosition(transform.position + _movement);
        }

        private void SetStartingPosition()
        {
            if(!useCustomizedStartingPositions)
            {
                transform.position = defaultStartingPosition;
                return;
            }

            // lastLocation defaults to Shipwreck, the enum's zero value, if it was never assigned.
            switch(GameManager.lastLocation)
            {
                case Location.AirplaneGrave:
                    transform.position = airplaneStartingPosition;
                    break;

                case Location.Crossroads:
                    transform.position = crossroadsStartingPosition;
                    break;

                case Location.Settlement:
                    transform.position = settlementStartingPosition;
                    break;

                case Location.Shipwreck:
                    transform.position = shipwreckStartingPosition;
                    break;

                case Location.ShoppingCenter:
                    transform.position = shoppingCenterStartingPosition;
                    break;

                default:
                    transform.position = defaultStartingPosition;
                    break;
            }
        }

        void Animate(float h, float v)
        {
            var moving = h != 0f || v != 0f;
            
            // Pure vertical movement has h of zero and so plays the right-facing walk.
            if(moving && h < 0f)
            {
                _anim.SetBool("isMovingLeft", true);
                _anim.SetBool("isMovingRight", false);
            }
            else if(moving && h >= 0f)
            {
                _anim.SetBool("isMovingLeft", false);
                _anim.SetBool("isMovingRight", true);
            }
            else
            {
                _anim.SetBool("isMovingLeft", false);
                _anim.SetBool("isMovingRight", false);
            }
        }
    }
}
