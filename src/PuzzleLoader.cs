/*
 * Marked obsolete; load waits one frame before each call to loadPuzzleResource with the arguments
 * 0 to 4, and that method's body is empty.
 */
using System;
using System.Collections.Generic;
using RalneDex.Common;
using UnityEngine;

[Obsolete("废弃，使用数据库!")]
public class PuzzleLoader : Singleton<PuzzleLoader>
{
    public Coroutine LoadingCoroutine;

    // Start is called before the first frame update
    void Start()
    {

    }

    private System.Collections.IEnumerator load()
    {
        for (int i = 0; i < 5; i++)
        {
            yield return null;
            loadPuzzleResource(i);
        }
    }


    public void loadPuzzleResource(int nd = 0)
    {
        // 没了
    }
}
