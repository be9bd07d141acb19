/*
 * Shows its pages one at a time, advancing on NextClick. After the last page it hides itself and
 * calls the callback passed to Show.
 */
using System;
using UnityEngine;

public class Comic : MonoBehaviour
{
    public static Comic instance;

    public GameObject[] pages;

    int page;
    Action finished;

    void Awake()
    {
        instance = this;
    }

    public void Show(Action finished)
    {
        this.finished = finished;
        gameObject.SetActive(true);
        ShowPage(0);
    }

    void ShowPage(int n)
    {
        page = n;
        for (int i = 0; i < pages.Length; i++) {
            pages[i].SetActive(i == n);
        }
    }

    void NextClick()
    {
        if (page + 1 < pages.Length) {
            ShowPage(page + 1);
            return;
        }
        // Hiding comes before the callback so the callback can Show it again.
        gameObject.SetActive(false);
        finished();
    }
}
