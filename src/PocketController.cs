/*
 * Reacts to balls entering this pocket's trigger collider. A ball tagged "Ball" is scored at most
 * once: its Ball.BallInPocket state guards the counters, the combo, amazing and trick shot checks,
 * star monitoring and the UI potted count, and that state is then set on every entry together with
 * this pocket's name. A ball tagged "WhiteBall" is flagged on GameController and slowed if fast.
 * Both kinds play a pocket sound, take the BallPotedMaterial collider material and, after a
 * two-second coroutine, are made kinematic. Only pockets other than the two centre ones own a
 * camera that OnEnable and ActiveCamera switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PocketController : MonoBehaviour
{
    [SerializeField]
    public eNamePocketBot _eNamePocket;
    [SerializeField]
    private GameController _gameController;

    [SerializeField]
    private GameObject _camera;

    private void OnEnable()
    {
        // The two centre pockets are skipped here and in ActiveCamera, so their camera object
        // keeps whatever state the scene gives it.
        if (_eNamePocket != eNamePocketBot.DownCenter && _eNamePocket != eNamePocketBot.UpCenter)
        {
            _camera.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            var vel = collision.gameObject.GetComponent<Rigidbody>().velocity;
            // The sound's speed measure is the sum of the absolute velocity components, not the
            // vector length: a velocity of (1, -2, 0.5) gives 3.5.
            var sumVel = Mathf.Abs(vel.x) + Mathf.Abs(vel.y) + Mathf.Abs(vel.z);
            SoundManager.Instance.BallInPocket(sumVel);

            // Because the state is set to InPocket below on every entry, a ball that bounces out
            // and enters a trigger again still plays the sound but adds nothing to any count.
            if (collision.gameObject.GetComponent<Ball>().BallInPocket != eInPocket.InPocket)
            {
                _gameController.CheckCountPottedBall++;

                // CheckCombo is cleared right after counting, so when several balls drop from one
                // shot only the first adds to CountCombo; ShowCombo fires from the second counted
                // combo on.
                if (_gameController.CheckCombo)
                {
                    Constance.CountCombo++;

                    if (Constance.CountCombo >= 2)
                    {
                        _gameController.ShowCombo();
                    }

                    _gameController.CheckCombo = false;
                }

                // CountAmazing rises for every newly potted ball, so ShowAmazing is called from
                // the second one on.
                Constance.CountAmazing++;

                if (Constance.CountAmazing >= 2)
                {
                    _gameController.ShowAmazing();
                }

                // A trick shot is counted when the potted ball's number differs from the one
                // WhiteBallController recorded as FirstCollisionTrickShot.
                if (collision.gameObject.GetComponent<Ball>().BallNumber != WhiteBallController.Instance.FirstCollisionTrickShot)
                {
                    Constance.ResultTrickShot++;

                    _gameController.ShowTrickShot();
                }

                GameSceneUIController.Instance.AddPottedBall();

                GameSceneUIController.Instance.MinusCountLife = false;


                if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
                {
                    // In a BallStrike level the ball strike star check runs while balls remain;
                    // once the count equals CountAllBall, for example 5 of 5, the general star
                    // check runs instead.
                    if (_gameController.CheckCountPottedBall != GameSceneUIController.Instance.CountAllBall)
                    {
                        StarController.Instance.MonitoringCountStarBallStrike();
                    }
                    else
                    {
                        StarController.Instance.MonitoringCountStar();
                    }
                }
                else
                {
                    StarController.Instance.MonitoringCountStar();
                }

                HelpBallMoveToPoxket(collision.gameObject);

                // Only the white ball gets BallMaterial back, in StartMovingInRails; an object
                // ball keeps this material.
                var newCollisionMaterial = Resources.Load("BallPotedMaterial", typeof(PhysicMaterial)) as PhysicMaterial;

                collision.gameObject.transform.GetComponent<SphereCollider>().material = newCollisionMaterial;
            }

            // These run on every entry, not only the first, so _eNamePocketWhen holds the last
            // pocket the ball entered.
            collision.gameObject.GetComponent<Ball>().BallInPocket = eInPocket.InPocket;
            collision.gameObject.GetComponent<Ball>()._eNamePocketWhen = _eNamePocket;
        }

        if (collision.gameObject.tag == "WhiteBall")
        {
            _gameController.WhiteBallInPocket = true;

            collision.gameObject.GetComponent<Ball>().WhiteBallInPocket();

            var newCollisionMaterial = Resources.Load("BallPotedMaterial", typeof(PhysicMaterial)) as PhysicMaterial;

            collision.gameObject.transform.GetComponent<SphereCollider>().material = newCollisionMaterial;

            collision.gameObject.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            // Only a fast white ball is halved: (0.3, 0, 0.3) has sqrMagnitude 0.18 and becomes
            // (0.15, 0, 0.15), while (0.2, 0, 0.2) at 0.08 is kept. The sound below uses the
            // already halved speed.
            if (collision.gameObject.transform.GetComponent<Rigidbody>().velocity.sqrMagnitude >= 0.15f)
            {
                var currentVelocity = collision.gameObject.transform.GetComponent<Rigidbody>().velocity;
                var halvedVelocity = new Vector3(currentVelocity.x / 2, currentVelocity.y / 2, currentVelocity.z / 2);
                collision.gameObject.GetComponent<Rigidbody>().velocity = halvedVelocity;
            }

            var velocityWhiteBall = collision.gameObject.GetComponent<Rigidbody>().velocity;
            var sumVelocityWhiteBall = Mathf.Abs(velocityWhiteBall.x) + Mathf.Abs(velocityWhiteBall.y) + Mathf.Abs(velocityWhiteBall.z);
            SoundManager.Instance.BallInPocket(sumVelocityWhiteBall);

            WhiteBallController.Instance.FixPositionZWhiteBall = false;

            HelpBallMoveToPoxket(collision.gameObject);
        }
    }

    /// <summary>
    /// Freeing all constraints lets the ball drop into the pocket before the coroutine parks it.
    /// </summary>
    private void HelpBallMoveToPoxket(GameObject go)
    {
        go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        StartCoroutine(StartMovingInRails(go));
    }

    private IEnumerator StartMovingInRails(GameObject go)
    {

        // After two seconds the general camera is enabled for either ball kind; each entry starts
        // its own coroutine, so several can overlap.
        yield return new WaitForSeconds(2f);
        WhiteBallController.Instance.EnableGeneralCamera();

        if (go.transform.tag == "WhiteBall")
        {
            // The white ball gets back BallMaterial and the Constance defaults for angular
            // velocity, drag and mass, and is held kinematic and frozen on Z.
            go.GetComponent<Rigidbody>().maxAngularVelocity = Constance.MaxAngularVelocityBalls;
            var newCollisionMaterial = Resources.Load("BallMaterial", typeof(PhysicMaterial)) as PhysicMaterial;

            go.transform.GetComponent<SphereCollider>().material = newCollisionMaterial;

            go.transform.GetComponent<Rigidbody>().isKinematic = true;

            go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;


            go.GetComponent<Rigidbody>().maxAngularVelocity = Constance.MaxAngularVelocityBalls;
            go.transform.GetComponent<Rigidbody>().angularDrag = Constance.AngularDragNormal;
            go.transform.GetComponent<Rigidbody>().drag = Constance.DragNormal;
            go.transform.GetComponent<Rigidbody>().mass = Constance.BallMass;

        }
        else
        {
            go.transform.GetComponent<Rigidbody>().isKinematic = true;

            go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
            go.GetComponent<Ball>().MaterialInUpdate = false;
            // An object ball is parked kinematic at z = 100 with MaterialInUpdate off, keeping its
            // x and y.
            go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 100f);
        }
    }

    public void ActiveCamera(bool active)
    {
        if (active)
        {
            if (_eNamePocket != eNamePocketBot.DownCenter && _eNamePocket != eNamePocketBot.UpCenter)
            {
                _camera.SetActive(true);
            }
        }
        else
        {
            if (_eNamePocket != eNamePocketBot.DownCenter && _eNamePocket != eNamePocketBot.UpCenter)
            {
                _camera.SetActive(false);
            }
        }
    }
}
