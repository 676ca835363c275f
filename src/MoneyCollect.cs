/*
 * Any trigger contact plays a heavy haptic, removes this pickup and spawns a "$" label on the
 * gameplay canvas. The label flies toward the gold counter while shrinking. When the shrink ends,
 * the label is destroyed and goldAmount is added to the gold total.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class MoneyCollect : MonoBehaviour
{
    public GameObject moneyUIPrefab;
     public int goldAmount = 0;
    void OnTriggerEnter2D(Collider2D other)
    {
        MMVibrationManager.Haptic(HapticTypes.HeavyImpact);

        float startDelay = 0.1f;
        Destroy(this.gameObject);
        GameObject money = Instantiate(moneyUIPrefab,new Vector2(0,0),Quaternion.identity,Player.instance.gameplayCanvas.transform);
        money.GetComponent<Text>().text = "$"+goldAmount;
        money.transform.localPosition = new Vector2(-1,190);
        money.transform.DOMove(GoldSystem.instance.goldText.transform.position,1)
        .SetDelay(startDelay);
        money.transform.DOScale(new Vector2(0.1f,0.1f),1)
        .OnComplete( () =>
       {
           Destroy(money);
           GoldSystem.instance.changeGold(goldAmount);
       })
        .SetDelay(startDelay);



    }
}
