/*
 * Sets up one tutorial lesson each time the object is enabled, choosing the layout from
 * ConstanseTutorial.StageTutorial. For stages 1 to 4 it turns the slow-aim object on or off, shows
 * the first shadow object with a stage-specific rotation, and spawns one target ball from the
 * prefab at that stage's preset position, textured and marked as not pocketed. Each spawned ball
 * is stored in a list and made kinematic so it holds still, and CloseKinematic later hands every
 * listed ball back to physics. Any other stage value spawns nothing and leaves the list empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControllerTutorial : MonoBehaviour
{
    [SerializeField] private GameObject[] _shadowStage; // тень обведенного шара
    [SerializeField] private GameObject _ballForTrickMode; // префаб шара
    [SerializeField] Texture[] texturesArray; // текстуры шара
    [SerializeField] private GameObject _slowAim;

    /// <summary>
    /// Balls spawned by the latest OnEnable, the set CloseKinematic releases.
    /// </summary>
    private List<GameObject> _ballsInTableTrickMode;


    private void OnEnable()
    {
        // Recreated on every enable, so balls spawned by an earlier enable are no longer reachable
        // from CloseKinematic.
        _ballsInTableTrickMode = new List<GameObject>();
        // Cases 1 to 4 differ only in the slow-aim state, the shadow rotation and the ball
        // position; stages 1 and 3 use the same shadow angle (0, 0, 180), stage 2 uses (180, 0, 0)
        // and stage 4 uses (0, 0, 0).
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1: // для первого урока,тень обведённые шары и створки где обведенный шар забиваеться
                _slowAim.SetActive(false);
                // Runs to Length - 1, so every shadow except the last is switched off and the last
                // keeps its current state; the first is then switched back on.
                for (int i = 0; i < _shadowStage.Length - 1; i++)
                {
                    _shadowStage[i].SetActive(false);
                }
                _shadowStage[0].SetActive(true);
                // Quaternion is a struct, so the rotation is copied, its euler angles are changed
                // on the copy, and the copy is written back to the transform.
                Quaternion shadowRotationStage_1 = _shadowStage[0].transform.rotation;
                shadowRotationStage_1.eulerAngles = new Vector3(0, 0, 180);
                _shadowStage[0].transform.rotation = shadowRotationStage_1;

                GameObject ballStage_1 = Instantiate(_ballForTrickMode);
                // Makes the ball a sibling of this controller under the same parent.
                ballStage_1.transform.parent = transform.parent;
                ballStage_1.transform.position = ConstanseTutorial.PositionBallStage_1;
                ballStage_1.transform.GetComponent<Ball>().BallNumber = BallNumber.Ball_10;
                // With int arguments Random.Range excludes the upper bound, so x1 and y1 are each
                // -1 or 0 and the ball gets one of four orientations, for example x1 = -1, y1 = 0
                // gives Quaternion(-1, 0, 1, 0).
                float x1 = Random.Range(-1, 1);
                float y1 = Random.Range(-1, 1);
                ballStage_1.transform.rotation = new Quaternion(x1, y1, 1, 0);
                ballStage_1.SetActive(true);
                _ballsInTableTrickMode.Add(ballStage_1);
                // Kinematic keeps the ball fixed at its preset spot until CloseKinematic lets
                // physics move it.
                ballStage_1.transform.GetComponent<Rigidbody>().isKinematic = true;
                // Renderer.material gives this ball its own material instance, so setting _MainTex
                // here does not change the prefab's shared material.
                ballStage_1.GetComponent<Renderer>().material.SetTexture("_MainTex", texturesArray[0]);
                ballStage_1.transform.GetComponent<Ball>().TextureOnBall = eTextureOnBall.Texture_13;
                ballStage_1.transform.GetComponent<Ball>().BallInPocket = eInPocket.None;
                break;
            case 2:
                _slowAim.SetActive(false);
                for (int i = 0; i < _shadowStage.Length - 1; i++)
                {
                    _shadowStage[i].SetActive(false);
                }
                _shadowStage[0].SetActive(true);
                Quaternion shadowRotationStage_2 = _shadowStage[0].transform.rotation;
                shadowRotationStage_2.eulerAngles = new Vector3(180, 0, 0);
                _shadowStage[0].transform.rotation = shadowRotationStage_2;

                GameObject ballStage_2 = Instantiate(_ballForTrickMode);
                ballStage_2.transform.parent = transform.parent;
                ballStage_2.transform.position = ConstanseTutorial.PositionBallStage_2;
                ballStage_2.transform.GetComponent<Ball>().BallNumber = BallNumber.Ball_10;
                float x2 = Random.Range(-1, 1);
                float y2 = Random.Range(-1, 1);
                ballStage_2.transform.rotation = new Quaternion(x2, y2, 1, 0);
                ballStage_2.SetActive(true);
                _ballsInTableTrickMode.Add(ballStage_2);
                ballStage_2.transform.GetComponent<Rigidbody>().isKinematic = true;
                ballStage_2.GetComponent<Renderer>().material.SetTexture("_MainTex", texturesArray[0]);
                ballStage_2.transform.GetComponent<Ball>().TextureOnBall = eTextureOnBall.Texture_13;
                ballStage_2.transform.GetComponent<Ball>().BallInPocket = eInPocket.None;

                break;
            case 3:
                _slowAim.SetActive(false);
                for (int i = 0; i < _shadowStage.Length - 1; i++)
                {
                    _shadowStage[i].SetActive(false);
                }
                _shadowStage[0].SetActive(true);
                Quaternion shadowRotationStage_3 = _shadowStage[0].transform.rotation;
                shadowRotationStage_3.eulerAngles = new Vector3(0, 0, 180);
                _shadowStage[0].transform.rotation = shadowRotationStage_3;

                GameObject ballStage_3 = Instantiate(_ballForTrickMode);
                ballStage_3.transform.parent = transform.parent;
                ballStage_3.transform.position = ConstanseTutorial.PositionBallStage_3;
                ballStage_3.transform.GetComponent<Ball>().BallNumber = BallNumber.Ball_10;
                float x3 = Random.Range(-1, 1);
                float y3 = Random.Range(-1, 1);
                ballStage_3.transform.rotation = new Quaternion(x3, y3, 1, 0);
                ballStage_3.SetActive(true);
                _ballsInTableTrickMode.Add(ballStage_3);
                ballStage_3.transform.GetComponent<Rigidbody>().isKinematic = true;
                ballStage_3.GetComponent<Renderer>().material.SetTexture("_MainTex", texturesArray[0]);
                ballStage_3.transform.GetComponent<Ball>().TextureOnBall = eTextureOnBall.Texture_13;
                ballStage_3.transform.GetComponent<Ball>().BallInPocket = eInPocket.None;

                break;
            case 4:
                // Stage 4 is the only stage that shows the slow-aim object.
                _slowAim.SetActive(true);
                for (int i = 0; i < _shadowStage.Length - 1; i++)
                {
                    _shadowStage[i].SetActive(false);
                }
                _shadowStage[0].SetActive(true);
                Quaternion shadowRotationStage_4 = _shadowStage[0].transform.rotation;
                shadowRotationStage_4.eulerAngles = new Vector3(0, 0, 0);
                _shadowStage[0].transform.rotation = shadowRotationStage_4;

                GameObject ballStage_4 = Instantiate(_ballForTrickMode);
                ballStage_4.transform.parent = transform.parent;
                ballStage_4.transform.position = ConstanseTutorial.PositionBallStage_4;
                ballStage_4.transform.GetComponent<Ball>().BallNumber = BallNumber.Ball_10;
                float x4 = Random.Range(-1, 1);
                float y4 = Random.Range(-1, 1);
                ballStage_4.transform.rotation = new Quaternion(x4, y4, 1, 0);
                ballStage_4.SetActive(true);
                _ballsInTableTrickMode.Add(ballStage_4);
                ballStage_4.transform.GetComponent<Rigidbody>().isKinematic = true;
                ballStage_4.GetComponent<Renderer>().material.SetTexture("_MainTex", texturesArray[0]);
                ballStage_4.transform.GetComponent<Ball>().TextureOnBall = eTextureOnBall.Texture_13;
                ballStage_4.transform.GetComponent<Ball>().BallInPocket = eInPocket.None;

                break;
        }

    }

    /// <summary>
    /// Turns physics back on for every ball in the list; with no listed balls (a stage outside 1 to
    /// 4) the loop does nothing.
    /// </summary>
    public void CloseKinematic()
    {
        for (int i = 0; i < _ballsInTableTrickMode.Count; i++)
        {
            _ballsInTableTrickMode[i].transform.GetComponent<Rigidbody>().isKinematic = false;
        }
    }



}
