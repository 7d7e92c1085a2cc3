// Stand-in for the Game Center plugin: there is no Game Center here, so sign-in is only printed and
// each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;

public class KTGameCenter {
    static readonly KTGameCenter shared = new KTGameCenter();
    readonly Dictionary<string, int> best = new Dictionary<string, int>();

    public static KTGameCenter SharedCenter() { return shared; }
    public void Authenticate() { Console.WriteLine("Game Center: signed in"); }
    public void SubmitScore(int score, string leaderboardId) {
        best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
        Console.WriteLine("Game Center: " + score + " submitted to " + leaderboardId);
    }
    public void ShowLeaderboard(string leaderboardId) {
        Console.WriteLine("Game Center: " + leaderboardId + " best " + best.GetValueOrDefault(leaderboardId));
    }
}
