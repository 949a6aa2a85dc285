/*
 * Holds the difficulty title label that Scenes fills on the killer board.
 */
using TMPro;
using UnityEngine;

public class LevelTitleManage : MonoBehaviour
{
    public TextMeshProUGUI Name;
}
