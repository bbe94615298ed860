/*
 * Shows a timed buff icon: a prefab copy under ObjectToParentTo fades in, fills its child image
 * over howLong seconds, then fades out and is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class BuffIconSystem : MonoBehaviour
{
    public GameObject ImageObj;
    public GameObject ObjectToParentTo;

    public void AddIcon(Sprite iconType, float howLong)
    {
        GameObject createdObj = Instantiate(ImageObj) as GameObject;
        GameObject IconHolder = createdObj.transform.GetChild(0).gameObject;
        createdObj.transform.SetParent(ObjectToParentTo.transform);
        createdObj.GetComponent<CanvasGroup>().DOFade(1, 0.7f);

        createdObj.GetComponent<UnityEngine.UI.Image>().sprite = iconType;
        IconHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(64, 64);

        IconHolder.GetComponent<UnityEngine.UI.Image>().DOFillAmount(1, howLong).OnComplete(() =>
        {
            createdObj.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        });

        // The 0.5 s margin covers the fade-out begun when the fill completes.
        Destroy(createdObj, howLong + 0.5f);
    }
}
