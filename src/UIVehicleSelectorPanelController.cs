/*
 * Shows the choose or price button by sliding it in with its UIPopInTweenController, and Hide
 * slides out every pop-in controller found under the panel at Awake.
 */
using UnityEngine;

public class UIVehicleSelectorPanelController : MonoBehaviour 
{
    [SerializeField] UIPopInTweenController chooseBtn;
    [SerializeField] UIPopInTweenController priceBtn;
    UIPopInTweenController[] popInTweenControllers;

    void Awake()
    {
        // Collected once; without the true argument, children inactive at Awake are left out and
        // Hide will not move them.
        popInTweenControllers = GetComponentsInChildren<UIPopInTweenController>();
    }

    public void ShowChooseBtn()
    {
        chooseBtn.Show();
    }

    public void ShowPriceBtn(int price)
    {
        priceBtn.Show();
        // Writes the price into the first UILabel under the price button after starting its slide.
        priceBtn.GetComponentInChildren<UILabel>().text = price.ToString();
    }

    public void Hide()
    {
        for(int i = 0; i < popInTweenControllers.Length; i++)
        {
            popInTweenControllers[i].Hide();
        }
    }
}
