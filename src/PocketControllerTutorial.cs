/*
 * Handles a ball reaching one pocket of the tutorial table. When a Ball or WhiteBall enters the
 * trigger, OnTriggerEnter pins its z, marks it pocketed and passes it to HelpBallMoveToPoxket.
 * That method slows the ball, makes it heavier and kicks it along a direction set by which pocket
 * this component is. StartMovingInRails then freezes the ball as kinematic two seconds later.
 * Every entry, first or repeated, also calls CheckMovingWhiteBallInTable(true) on the white-ball
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PocketControllerTutorial : MonoBehaviour {
    /// <summary>
    /// Selects which reference point HelpBallMoveToPoxket aims from; each pocket instance sets its
    /// own value.
    /// </summary>
    [SerializeField] private eNamePocketBot _eNamePocket;
    [SerializeField] private GameControllerTutorial _gameControllerTutorial;
    /// <summary>
    /// Reference points, one per pocket position. Only the one matching _eNamePocket is read, so
    /// the others are never touched on a given pocket.
    /// </summary>
    [SerializeField] private GameObject _pointPockeyUpCenter;
    [SerializeField] private GameObject _pointPockeyDownCenter;
    [SerializeField] private GameObject _pointPockeyUpLeft;
    [SerializeField] private GameObject _pointPockeyUpRight;
    [SerializeField] private GameObject _pointPockeyDownLeft;
    [SerializeField] private GameObject _pointPockeyDownRight;

    private void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.tag == "Ball" || collision.gameObject.tag == "WhiteBall") {
            var Vel = collision.gameObject.GetComponent<Rigidbody>().velocity;
            var VelSum = Mathf.Abs(Vel.x) + Mathf.Abs(Vel.y) + Mathf.Abs(Vel.z);
            // Every entering ball is moved to the pocket depth in z, whether or not it was already
            // pocketed.
            collision.gameObject.transform.position = new Vector3(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y, Constance.PositionZBallsInCollisionPocket);
            // The BallInPocket flag makes the push happen once per object ball. An object ball
            // already marked InPocket that enters again only gets its z reset and the notification
            // below.
            if (collision.gameObject.GetComponent<Ball>().BallInPocket != eInPocket.InPocket) {
                collision.gameObject.GetComponent<Ball>().BallInPocket = eInPocket.InPocket;
                HelpBallMoveToPoxket(collision.gameObject);
            }
            // A white ball already marked InPocket is pushed again on each later entry; its first
            // entry is pushed once, above.
            else if (collision.gameObject.tag == "WhiteBall") {
                var Vel2 = collision.gameObject.GetComponent<Rigidbody>().velocity;
                var VelSum2 = Mathf.Abs(Vel2.x) + Mathf.Abs(Vel2.y) + Mathf.Abs(Vel2.z);
                HelpBallMoveToPoxket(collision.gameObject);
            }
            // Runs for both tags and on every entry, including repeats.
            WhiteBallControllerTutorial.Instance.CheckMovingWhiteBallInTable(true);
        }
    }

    /// <summary>
    /// Constraints are cleared first so that the impulse and later motion are not locked to any
    /// axis.
    /// </summary>
    private void HelpBallMoveToPoxket(GameObject go) {
        go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // Only fast balls are damped, by a factor of six. Velocity (3, 0, 0) has sqrMagnitude 9
        // and becomes (0.5, 0, 0), while (0.3, 0.2, 0) has sqrMagnitude 0.13 and is left as is.
        if (go.transform.GetComponent<Rigidbody>().velocity.sqrMagnitude >= 0.15f) {
            var Vel = go.transform.GetComponent<Rigidbody>().velocity;
            var VelResult = new Vector3(Vel.x / 6, Vel.y / 6, Vel.z / 6);
            go.GetComponent<Rigidbody>().velocity = VelResult;
        }
        go.GetComponent<Rigidbody>().angularDrag = 3.4f;
        go.GetComponent<Rigidbody>().mass = 8;
        // Stays zero, so there is no push, if _eNamePocket matches none of the six cases.
        var NewVectorDirection = new Vector3(0, 0, 0);
        if (_eNamePocket == eNamePocketBot.UpCenter) {
            // Points from the reference point toward the pocket. Z is cleared after normalizing,
            // so the in-plane part is shorter than 1 when the two points differ in z.
            NewVectorDirection = this.transform.position - _pointPockeyUpCenter.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        if (_eNamePocket == eNamePocketBot.UpLeft) {
            NewVectorDirection = this.transform.position - _pointPockeyUpLeft.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        if (_eNamePocket == eNamePocketBot.UpRight) {
            NewVectorDirection = this.transform.position - _pointPockeyUpRight.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        if (_eNamePocket == eNamePocketBot.DownRight) {
            NewVectorDirection = this.transform.position - _pointPockeyDownRight.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        if (_eNamePocket == eNamePocketBot.DownLeft) {
            NewVectorDirection = this.transform.position - _pointPockeyDownLeft.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        if (_eNamePocket == eNamePocketBot.DownCenter) {
            NewVectorDirection = this.transform.position - _pointPockeyDownCenter.transform.position;
            NewVectorDirection = NewVectorDirection.normalized;
            NewVectorDirection.z = 0f;
        }
        // An impulse of at most 5 applied at the ball's own centre, so it adds linear motion
        // without torque.
        var forceOfImpuls = NewVectorDirection * 5;
        var ballCentre = go.transform.position;
        go.transform.GetComponent<Rigidbody>().AddForceAtPosition(forceOfImpuls, ballCentre, ForceMode.Impulse);
        // The coroutine runs on this pocket, so it stops if this pocket's object is deactivated
        // within the two seconds.
        StartCoroutine(StartMovingInRails(go));
    }

    private IEnumerator StartMovingInRails(GameObject go) {
        yield return new WaitForSeconds(2);
        // The white ball stays where it is and gets its angular velocity cap set to
        // Constance.MaxAngularVelocityBalls. Other balls also get MaterialInUpdate turned off and
        // are moved to z 100.
        if (go.transform.tag == "WhiteBall") {
            go.GetComponent<Rigidbody>().maxAngularVelocity = Constance.MaxAngularVelocityBalls;
            go.transform.GetComponent<Rigidbody>().isKinematic = true;
            go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        }
        else {
            go.transform.GetComponent<Rigidbody>().isKinematic = true;
            go.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
            go.GetComponent<Ball>().MaterialInUpdate = false;
            go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 100f);
        }
    }
}
