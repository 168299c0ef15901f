/*
 * Acts on pointer press rather than release: starts the linked cell's stage press, then calls
 * seCaller.Call(0).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StageSelectStartButton : MonoBehaviour, IPointerDownHandler{
    public StageNode stageNode;
    public SECaller seCaller;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        this.stageNode.StartStage();
        this.seCaller.Call(0);
    }
}
