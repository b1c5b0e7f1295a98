/*
 * Builds a row of numberOfItems checkboxes from a prefab and runs them as a radio group bound to a
 * DataManager setting chosen by type. Music and Effect both read and write VolumeMobile in steps
 * of itemVal. Quality reads and writes the Quality index directly. Picking a box unchecks the
 * rest, checks it and stores its value; a change of quality also disables the group for one
 * second.
 */
using UnityEngine;
using System.Collections;

public class UITDRootCheckbox : MonoBehaviour
{

    public enum GroupType
    {
        Music,
        Effect,
        Quality
    }

  
    public UITDCheckbox checkbox; // Prefab that UITDCheckboxs are instantiated from

    public GroupType type = GroupType.Music;

    private UITDCheckbox[] checkboxes;
    public int numberOfItems = 6;

    bool _isEnable = true;
    public bool isEnable
    {
        get { return _isEnable; }
        set { 
            _isEnable = value;
            foreach (UITDCheckbox chk in checkboxes)
            {
                chk.isEnable = value;
            }
        }
    }


    /// <summary>
    /// The volume step between six checkboxes (0 to 1); a stored volume is divided by it to find
    /// the box to check.
    /// </summary>
    float itemVal = 0.2f;

    //-----------------------------------------------------
    void Start()
    {
        
        // Stays -1 when no branch matches, so no box starts checked.
        int indx = -1;
        if (type == GroupType.Music)
        {
            // A stored volume of 0.6 gives 0.6 / 0.2 = 3, which checks the fourth box.
            indx = Mathf.RoundToInt(DataManager.Instance.VolumeMobile / itemVal);
        }
        else if (type == GroupType.Effect)
        {
            indx = Mathf.RoundToInt(DataManager.Instance.VolumeMobile / itemVal);
        }
        else if (type == GroupType.Quality)
        {
            // The quality value is used as the box number directly; a value outside 0 to
            // numberOfItems-1 leaves every box unchecked.
            indx = DataManager.Instance.Quality;
        }

        checkboxes = new UITDCheckbox[numberOfItems];

        for (int i = 0; i < numberOfItems; i++)
        {
            UITDCheckbox chk = Instantiate(checkbox, Vector3.zero, Quaternion.identity) as UITDCheckbox;
            checkboxes[i] = chk;
            chk.transform.parent = this.transform;
            // Boxes sit 30 units apart along x, so ID i is at x = i*30.
            chk.transform.localPosition = new Vector3(i * 30, 0, 0);
            chk.transform.localScale = Vector3.one;
            chk.ID = i;

            chk.isChecked = false;
            if (i == indx) chk.isChecked = true;

            chk.Check += new UITDCheckbox.check(HandleCheckboxEvent);
        }
        // The prefab is hidden only after the loop, so every clone is made while it is still
        // visible.
        checkbox.isVisible = false;
    }


 
    //-----------------------------------------------------
    void HandleCheckboxEvent(UITDCheckbox _checkbox, bool isChecked)
    {
        
        foreach (UITDCheckbox chk in checkboxes)
        {
            if (chk.isChecked) chk.isChecked = false;
        }

        _checkbox.isChecked = true;

        if (type == GroupType.Music)
        {
            // The box ID sets the volume, so ID 3 stores 0.2 * 3 ≈ 0.6.
            DataManager.Instance.VolumeMobile = itemVal * _checkbox.ID;
        }
        else if (type == GroupType.Effect)
        {
            DataManager.Instance.VolumeMobile = itemVal * _checkbox.ID;
        }
        else if (type == GroupType.Quality)
        {
            // Only a real change of quality starts Delay; choosing the current box again stores
            // nothing.
            if (DataManager.Instance.Quality != _checkbox.ID)
            {
                DataManager.Instance.Quality = _checkbox.ID;
                StartCoroutine("Delay");
            }
        }
    }

    //-----------------------------------------------------
    IEnumerator Delay()
    {
        // Every box in the group is disabled for one second after the quality change.
        isEnable = false;
        yield return new WaitForSeconds(1f);
        isEnable = true;
    }
}
