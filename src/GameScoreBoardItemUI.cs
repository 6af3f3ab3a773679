/*
 * Colors one inning column of the score board by comparing it with the inning the live game has
 * reached. Played innings get the scored or scoreless color for each half, and later innings get
 * the not-played color for both halves.
 */
using UnityEngine;

public class GameScoreBoardItemUI : MatchScoreBoardItemUI {

    [SerializeField]
    Color color_GainScore = Color.white;

    [SerializeField]
    Color color_NoneScore = Color.white;

    [SerializeField]
    Color color_PassGame = Color.white;

    [SerializeField]
    Color color_NoneGame = Color.white;

    [SerializeField]
    Color color_NoneGameScore = Color.white;

    /// <summary>
    /// Reads the live game score, which need not be the score passed to Apply. The inning
    /// comparisons use this value, while the half-inning check uses the parameter.
    /// </summary>
    Match.GameScore gameScore {
        get { return Match.Instance.gameMgr.gameInfo.gameScore; }
    }


    public override void Apply(Match.GameScore score , int inning ) {
        base.Apply( score , inning );

        int tScore  = score.GetInningScore( inning , Match.InningType.Top );
        int bScore  = score.GetInningScore( inning , Match.InningType.Bottom );

        UIUtil.SetColor( label_Title , inning <= gameScore.inning ? color_PassGame : color_NoneGame );

        // Example: with the live score in inning 3, columns 1 to 3 are colored by whether each
        // half scored, and column 4 onward gets color_NoneGameScore for both halves.
        if ( inning <= gameScore.inning ) {
             UIUtil.SetColor( label_TopValue , 0 < tScore ? color_GainScore : color_NoneScore);
             
             // 현재 이닝의 말 공격이 아직 진행되지 않았으면 미진행 색으로 표시.
             if ( inning == gameScore.inning && score.inningType == Match.InningType.Top ) {
                UIUtil.SetColor( label_BotValue , color_NoneGameScore);
             }
            else {
            UIUtil.SetColor( label_BotValue , 0 < bScore ? color_GainScore : color_NoneScore );
            }

        } else {
            UIUtil.SetColor( label_TopValue , color_NoneGameScore );
            UIUtil.SetColor( label_BotValue , color_NoneGameScore );
        }



    }
}
