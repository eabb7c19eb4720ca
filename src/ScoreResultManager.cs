/*
 * Renders a kill count as a row of digit sprites on UI images. Start shows zero; DisplayKillCount
 * then gives one image to each entry from UtilFuncs.GetIntArray, places each image further left
 * than the one before, and hides unused slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreResultManager : MonoBehaviour {
    public RectTransform _unitTransform;
    public Image _unitImg;
    public Sprite[] _numberImgs;
    public Image[] _displayImgs;
    public Animator _scoreAnimator;
    public Animator _killAnimator;

    float _startWidth = 0f;

    // Use this for initialization
    void Start () {
        DisplayKillCount(0);
        return;
    }

    void OnDestroy() {
        return;
    }

    /// <summary>
    /// Entries beyond the number of display images are never shown, because both loops run only
    /// over _displayImgs.
    /// </summary>
    public void DisplayKillCount(int killCount) {
        List<int> numCountList;
        UtilFuncs.GetIntArray(killCount, out numCountList);

        float startX = -128;
        // An empty list falls back to a single zero sprite at the start position, with every other
        // slot hidden.
        if (numCountList.Count == 0) {
            for (int i = 0; i < _displayImgs.Length; i++) {
                if (i == 0) {
                    _displayImgs[i].sprite = _numberImgs[0];
                    _displayImgs[i].SetNativeSize();
                } else {
                    if (true == _displayImgs[i].gameObject.activeSelf) {
                        _displayImgs[i].gameObject.SetActive(false);
                    }
                }
            }

            RectTransform rect = _displayImgs[0].gameObject.GetComponent<RectTransform>();
            rect.localPosition = new Vector2(startX, rect.localPosition.y);
        } else {
            for (int i = 0; i < _displayImgs.Length; i++) {
                if (i >= numCountList.Count) {
                    if (true == _displayImgs[i].gameObject.activeSelf) {
                        _displayImgs[i].gameObject.SetActive(false);
                    }
                } else {
                    if (false == _displayImgs[i].gameObject.activeSelf) {
                        _displayImgs[i].gameObject.SetActive(true);
                        _displayImgs[i].SetNativeSize();
                    }

                    _displayImgs[i].sprite = _numberImgs[numCountList[i]];
                    // Resizing after the sprite is set makes rect.width match the new sprite
                    // before the next offset is taken from it.
                    _displayImgs[i].SetNativeSize();

                    RectTransform rect = _displayImgs[i].gameObject.GetComponent<RectTransform>();
                    rect.localPosition = new Vector2(startX, rect.localPosition.y);

                    // The next image steps left by this image's width less 10, so neighbours
                    // overlap by 10 units; a 40-wide sprite at -128 puts the next one at -158.
                    startX -= (rect.rect.width - 10f);
                }
            }
        }
    }
}
