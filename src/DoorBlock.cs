/*
 * Sliding door toggled through IAction. Each accepted call moves the panels along local X with
 * DOTween to their open or closed positions. IsDoor2Block chooses a two-panel layout with 1-second
 * tweens or a four-panel layout with 1.5-second tweens. isDoorOpen flips as soon as the move
 * starts, while isFinishAction blocks new calls until one tracked tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class DoorBlock : MonoBehaviour, IAction
{
    public Transform[] LstDoor;
    bool isDoorOpen;
    public bool IsDoor2Block;
    bool isFinishAction;

    // Use this for initialization
    void Start () {
        isDoorOpen = false;
        isFinishAction = true;
    }

    /// <summary>
    /// hành động của cửa đóng mở
    /// </summary>
    public void Action()
    {
        // Calls that arrive while the door is still moving are dropped, not queued.
        if(isFinishAction == false)
        {
            return;
        }
        isFinishAction = false;
        ControlDoorBlock();
    }

    void ControlDoorBlock()
    {
        // The sound plays on every accepted toggle, whether the door opens or closes.
        SoundManager.PlaySound(Common.SoundDoor, true);

        if (IsDoor2Block == false)
        {
            if (isDoorOpen == false)
            {
                // Two-panel open: the panels move from ±0.16 out to ±0.48.
                LstDoor[0].DOLocalMoveX(-0.48f, 1);
                // Only this panel's completion releases the lock; both tweens have the same
                // duration, so they finish together.
                LstDoor[1].DOLocalMoveX(0.48f, 1).OnComplete(() => {
                    isFinishAction = true;
                });
                isDoorOpen = true;
            }
            else
            {
                LstDoor[0].DOLocalMoveX(-0.16f, 1).OnComplete(() => {
                    isFinishAction = true;
                });
                LstDoor[1].DOLocalMoveX(0.16f, 1);
                isDoorOpen = false;
            }
        }
        else
        {
            if (isDoorOpen == false)
            {
                // Four-panel layout: LstDoor needs at least four entries, and all panels open to
                // ±0.82.
                LstDoor[0].DOLocalMoveX(-0.82f, 1.5f);
                LstDoor[1].DOLocalMoveX(0.82f, 1.5f);                
                LstDoor[2].DOLocalMoveX(-0.82f, 1.5f);
                LstDoor[3].DOLocalMoveX(0.82f, 1.5f).OnComplete(() => {
                    isFinishAction = true;
                });                
                isDoorOpen = true;
            }
            else
            {
                LstDoor[0].DOLocalMoveX(-0.16f, 1.5f);
                LstDoor[1].DOLocalMoveX(0.16f, 1.5f);
                // When closing, panels 2 and 3 stop at ±0.481, while panels 0 and 1 go back to
                // ±0.16.
                LstDoor[2].DOLocalMoveX(-0.481f, 1.5f);
                LstDoor[3].DOLocalMoveX(0.481f, 1.5f).OnComplete(() => {
                    isFinishAction = true;
                });
                isDoorOpen = false;
            }
        }        
    }
}
