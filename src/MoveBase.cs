/*
 * Moves this GameObject every frame along a list of segments, each a straight line, a circle or a
 * move toward a point. InitMovePath or InitMovePathById selects the first segment, and
 * ResetMoveInfo records the start position, angle, centre, radius and duration before each segment
 * runs. Update runs one step unless stopped. After each step a per-segment frame counter is
 * checked, and at the end the next segment starts, or the path loops back to bloopindex, or
 * movement stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveBase : MonoBehaviour {
    private MovePath curMovePath;
    private int bloopindex;
    private int pathIndex;
    private float moveTimeMark;
    private Vector3 orPostion;
    private float orRadian;
    private Vector3 circlePos;
    private float radius;
    private float curMoveTime;
    private Vector3 translateDir;
    private List<MovePath> movePaths = new List<MovePath>();

    void Start() {
    }
    public void InitMovePathById(int pathId) {
        MovePathData pathData = MovePathsData.GetMovePath(pathId);
        movePaths = pathData.movePaths;
        // A bloopindex of 0 means no loop, so a loop can never restart at the first segment.
        bloopindex = pathData.bloopindex;

        pathIndex = 0;
        curMovePath = movePaths[pathIndex];
        ResetMoveInfo();
    }

    public void InitMovePath(List<MovePath> initMovePaths) {
        movePaths = initMovePaths;
        pathIndex = 0;
        curMovePath = movePaths[pathIndex];
        ResetMoveInfo();
    }

    /// <summary>
    /// Steps are fixed amounts per call with no deltaTime, so speed depends on frame rate; a zero
    /// timeScale pauses the path completely.
    /// </summary>
    void UpdateMove() {
        if (Time.timeScale == 0) {
            return;
        }
        if (curMovePath == null) {
            return;
        }
        switch (curMovePath.moveType) {
            case MovePath.MoveType.line:
                UpdateLineMove();
                break;
            case MovePath.MoveType.Bloop:
                UpdateCircleMove();
                break;
            case MovePath.MoveType.position:
                UpdatePositionMove();
                break;
            default:
                break;
        }

        // The step runs before the counter, so the final counted call still moves the object.
        if (UpdateMovePathEnd()) {
            moveTimeMark = 0;
            curMovePath = null;

            if (pathIndex < movePaths.Count - 1) {
                pathIndex++;
                curMovePath = movePaths[pathIndex];
                ResetMoveInfo();
            } else if (bloopindex != 0) {
                pathIndex = bloopindex;
                curMovePath = movePaths[pathIndex];
                ResetMoveInfo();
            }
        }
    }

    void UpdateLineMove() {
        Vector3 translateDir = curMovePath.moveDir * (curMovePath.moveSpeed);
        // Transform.Translate with a single vector moves in the object's local space.
        gameObject.transform.Translate(translateDir);
    }

    void UpdateCircleMove() {
        Vector3 postion = new Vector3();
        // Only x and y are set, so each step puts the object at z 0.
        postion.x = Mathf.Cos(orRadian) * radius + circlePos.x;
        postion.y = Mathf.Sin(orRadian) * radius + circlePos.y;
        gameObject.transform.position = postion;
        // moveSpeed is added to the angle, so here it acts as radians per call.
        orRadian += curMovePath.moveSpeed;
    }

    bool UpdateMovePathEnd() {
        moveTimeMark++;
        if (moveTimeMark >= curMoveTime) {
            return true;
        }
        return false;
    }
    #region 点到点移动
    void UpdatePositionMove() {
        Vector3 dir = VisibleUtil.getDir2D(orPostion, curMovePath.moveDir);
        gameObject.transform.Translate(dir.normalized * curMovePath.moveSpeed);
    }
    #endregion

    public bool CanBullet() {
        if (curMovePath.bullet == 0) {
            return false;
        }
        return true;
    }

    void ResetMoveInfo() {
        orPostion = gameObject.transform.position;

        // The angle points opposite moveDir, which the circle steps use as their starting angle.
        orRadian = Mathf.Atan2(-curMovePath.moveDir.y, -curMovePath.moveDir.x);

        circlePos = new Vector3(orPostion.x + curMovePath.moveDirX, orPostion.y + curMovePath.moveDirY);
        radius = VisibleUtil.getDistance2D(new Vector3(0, 0, 0), curMovePath.moveDir);


        switch (curMovePath.moveType) {
            case MovePath.MoveType.line:
                // Seconds are turned into a frame count here; e.g. moveTime 2 with moveFrameRate
                // 70 gives 140 calls.
                curMoveTime = curMovePath.moveTime * Global.moveFrameRate;
                break;
            case MovePath.MoveType.Bloop:
                curMoveTime = curMovePath.moveTime * Global.moveFrameRate;
                break;
            case MovePath.MoveType.position:
                translateDir = VisibleUtil.getDir2D(orPostion, curMovePath.moveDir);
                float moveLenth = VisibleUtil.getDistance2D(orPostion, curMovePath.moveDir);
                // Duration is the distance divided by the per-call step length; a distance of 10
                // at speed 0.5 gives 20 calls.
                curMoveTime = moveLenth / curMovePath.moveSpeed;
                break;
            default:
                break;
        }
    }
    bool bStoped = false;
    public bool Stop {
        // Write-only; true freezes movement until it is set back to false.
        set {
            bStoped = value;
        }
    }
    void Update() {
        if (!bStoped) {
            UpdateMove();
        }
    }
}
