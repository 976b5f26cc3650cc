/*
 * Keeps a top-ten table in PlayerPrefs as two comma-separated lists, "scores" and "levels",
 * matched by index. SaveScore loads both, inserts at one position, trims both to ten and writes
 * them back. Every read parses the stored text anew.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The ten best scores, highest first, each with its level, kept in PlayerPrefs.
/// </summary>
public class UserData : MonoBehaviour {
    public static UserData instance;

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// Keeps the score among the ten best and reports it to Game Center and Facebook.
    /// </summary>
    public void SaveScore (int level, int score) {
        List<int> scores = LoadScore();
        List<int> levels = LoadLevels();
        int i = 0;
        // A new score goes after every score at least as high, so ties rank below older ones: with
        // 500,300 stored, a new 300 lands at index 2.
        while (i < scores.Count && scores[i] >= score) {
            i++;
        }
        scores.Insert(i, score);
        levels.Insert(i, level);
        // Index 10 is the lowest, so a score below all ten is dropped but still reported.
        if (scores.Count > 10) {
            scores.RemoveAt(10);
            levels.RemoveAt(10);
        }
        PlayerPrefs.SetString("scores", string.Join(",", scores));
        PlayerPrefs.SetString("levels", string.Join(",", levels));
        PlayerPrefs.Save();

        GameCenter.instance.ReportScore(score);
        FacebookManager.instance.ReportScore(score);
    }

    public int GetTopScore () {
        List<int> scores = LoadScore();
        return scores.Count == 0 ? 0 : scores[0];
    }

    public List<int> LoadScore () {
        return LoadList("scores");
    }

    public List<int> LoadLevels () {
        return LoadList("levels");
    }

    private List<int> LoadList (string key) {
        List<int> list = new List<int>();
        // An unset key yields no items, so the list is empty.
        foreach (string item in PlayerPrefs.GetString(key).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
            list.Add(int.Parse(item));
        }
        return list;
    }

    public void SetGameUnfinished (bool unfinished) {
        PlayerPrefs.SetInt("game_unfinished", unfinished ? 1 : 0);
    }
}
