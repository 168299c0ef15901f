/*
 * Gives the StageManager component an Inspector-editable array of TumeshogiData.
 */
using UnityEngine;

public partial class StageManager : MonoBehaviour
{
    [SerializeField]
    public TumeshogiData[] stageData;
}
