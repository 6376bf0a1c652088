/*
 * Holds the shared tutorial state: StageTutorial, the current lesson number, which the loading
 * screen sets and the tutorial controller reads, plus preset per-stage positions for the white
 * ball and the target ball and z rotations for the board cue.
 */
using UnityEngine;

public static class ConstanseTutorial
{
    public static int StageTutorial;

    /// <summary>
    /// Every position takes its z from Constance.PositionZBallsInTable, so each stage's balls sit
    /// on the same table plane and only x and y differ.
    /// </summary>
    public static Vector3 PositionWhiteBallStage_1 = new Vector3(-2.9f, -0.37F, Constance.PositionZBallsInTable);
    public static Vector3 PositionWhiteBallStage_2 = new Vector3(0.0f, -0.37F, Constance.PositionZBallsInTable);
    public static Vector3 PositionWhiteBallStage_3 = new Vector3(-2.9f, -0.37F, Constance.PositionZBallsInTable);

    /// <summary>
    /// Euler angles in degrees; only z is set, so the cue turns within the table plane.
    /// </summary>
    public static Vector3 AngleCueInBoardStage_1 = new Vector3(0, 0, 186);
    public static Vector3 AngleCueInBoardStage_2 = new Vector3(0, 0, 180);
    public static Vector3 AngleCueInBoardStage_4 = new Vector3(0, 0, 60.3f);

    public static Vector3 PositionBallStage_1 = new Vector3(3.82f, 1.37f, Constance.PositionZBallsInTable);
    public static Vector3 PositionBallStage_2 = new Vector3(-3.713f, 1.252f, Constance.PositionZBallsInTable);
    public static Vector3 PositionBallStage_3 = new Vector3(4.03f, 1.6f, Constance.PositionZBallsInTable);
    public static Vector3 PositionBallStage_4 = new Vector3(-4.12f, -2.2f, Constance.PositionZBallsInTable);


}
