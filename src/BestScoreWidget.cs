/*
 * Shows the current score in a label, refreshing it before either ShowWidget overload hands off to
 * the base class; the widget may only open or close once ScoreManager reports bestScoreDone.
 */
using UnityEngine;

public class BestScoreWidget : WidgetBehaviour
{
    public UILabel scoreLabel;

    public override void ShowWidget(WidgetPosition wPosition)
    {
        this.ConfigWindow();
        base.ShowWidget(wPosition);
    }

    public override void ShowWidget()
    {
        this.ConfigWindow();
        base.ShowWidget();
    }

    public override void CloseWidget()
    {
        base.CloseWidget();
    }

    public override bool MayShow()
    {
        if (ScoreManager.instance.bestScoreDone)
            return true;
        return false;
    }

    public override bool MayClose()
    {
        if (ScoreManager.instance.bestScoreDone)
            return true;
        return false;
    }

    public void ConfigWindow() {
        // The label shows currentScore, not a separately stored best score, so it reflects the
        // score at the moment of showing.
        this.scoreLabel.text = ScoreManager.instance.currentScore.ToString();
    }
}
