/*
 * Clickable judge: a pointer click passes this object's id to GlobalScript.SelectJudge, whose
 * Update compares it with the randomly chosen judge; the down and up handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JudgeSelect : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
{
    public int id;

    public void OnPointerClick(PointerEventData eventData)
    {
        GlobalScript.Globals.SelectJudge(id);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
