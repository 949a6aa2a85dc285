/*
 * Handles the Android back and menu keys each frame. A back press first closes the first open
 * window in FirstHideWindows. If no window is open, it saves and returns to the menu on the sudoku
 * screen, or on the main screen shows Tips and quits only on a second press within
 * waitDoubleKeyTimeOut seconds.
 */
using EnumMap;
using RalneDex.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBtnListener : MonoBehaviour
{
    public GameObject MenuBtnShowGameObject;

    public GameObject Tips;
    /// <summary>
    /// Set by the first back press on the main screen and cleared by the timeout check at the end
    /// of Update.
    /// </summary>
    bool pressedEscape;
    float pressTime;

    public GameObject[] FirstHideWindows;

    public float waitDoubleKeyTimeOut = 3;

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // Low is passed on each back press before any other handling.
            RenderChangingDetecter.Instance.RenderingChange((int)CameraRenderReflashMode.Low);

            //如果有某个对话窗口开着，那么直接关掉对应窗口
            foreach (var window in FirstHideWindows)
            {
                // Only one window closes per press, because the method returns right after closing
                // it.
                if (window.activeSelf)
                {
                    window.SetActive(false);
                    return;
                }

            }

            //如果没有对话窗口
            //那么判断是主菜单还是数独界面
            if (Tips == null)//代表在数独界面
            {
                UserInputManage.Instance.SaveAndBackToMenu("menu");
            }
            else//代表在主界面。
            {
                if (pressedEscape)
                {
                    Application.Quit();
                }
                else
                {
                    Tips.SetActive(true);
                    pressedEscape = true;
                    pressTime = Time.realtimeSinceStartup;
                }
            }
        }

        //打开按键显示轮盘
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Menu))
        {
            if (MenuBtnShowGameObject != null)
            {
                Animator an = MenuBtnShowGameObject.GetComponent<Animator>();

                an.SetTrigger("switch");
            }
        }

        // This check runs on any platform, but pressedEscape is only set in the branch where Tips
        // is not null, so Tips is assigned here; real time keeps the timeout running even when the
        // time scale is paused.
        if (pressedEscape && (Time.realtimeSinceStartup - pressTime) > waitDoubleKeyTimeOut)
        {
            pressedEscape = false;
            Tips.SetActive(false);
        }
    }
}
