/*
 * Skill panel driven by BasePanel overrides. OnShow makes it visible and clickable and slides it
 * from x 1000 to 0 in 0.5 s. OnClose blocks clicks at once, slides it back out and hides it only
 * when the tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class SkillPanel : BasePanel
{
    private CanvasGroup canvasGroup;


    private void Start()
    {
        if (null == canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
    }



    public override void OnShow()
    {
        // Fetches the CanvasGroup here too, in case OnShow is called before Start.
        if (null == canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;

        Vector3 temp = transform.localPosition;
        temp.x = 1000;
        transform.localPosition = temp;
        transform.DOLocalMoveX(0, 0.5f);

    }

    public override void OnClose()
    {
        canvasGroup.blocksRaycasts = false;
        transform.DOLocalMoveX(1000, 0.5f).OnComplete(() =>
        {
            canvasGroup.alpha = 0;
        });
    }

    //关闭按钮点击
    public void OnClosePanel()
    {
        UIManager.Instance.PopPanel();
    }
}
