/*
 * Shows a side panel for the tower that DataStorage reports as selected: its title, icon, fire
 * rate, damage and range, the cost to upgrade it and the refund for destroying it. On each
 * selection, CalcAndDisplay computes next-level stats into upSkill and writes the prices into
 * labels. Upgrade and Destroy later read those label texts back as the amounts to charge or
 * refund, so the labels carry the state between display and action. After an upgrade, both action
 * buttons stay off for the tower's build time.
 */
using UnityEngine;
using System;
using System.Collections;

/*
usage:
create a box collider on the tower to click on it

*/
public class SUITowerInfo : SUI 
{
  // Root
  public SUIRoot rootRef;

  // Buttons
  public Button2D btnDestroy;
  public Button2D btnUpgrade;
  public Button2D btnClose;
  // Tower icon
  public SpriteRenderer iconTower;
  // Resources Info
  public Label2D txtDestroyGold;
  public Label2D txtDestroyRock;
  public Label2D txtDestroyWood;
  public Label2D txtUpgradeGold;
  public Label2D txtUpgradeRock;
  public Label2D txtUpgradeWood;
  // Skills Info
  public Label2D txtRate;
  public Label2D txtDamage;
  public Label2D txtRay;
  // Description
  public Label2D txtDescription;

  // Upgrade stuffs
  DataStorage.Skills upSkill;
  DataStorage.Resource upResource;
  // Destroy stuffs
  DataStorage.Resource downResource;

  // Assigned Tower
  TDTower cTower;

  void Start ()
  {
    visiblePosition = StartPosition3D;

    // The hidden position lies one panel width, converted to units, to the right of the start.
    hiddenPosition = new Vector3(
                                StartPosition3D.x + Width / pixelsPerUnit, 
                                StartPosition3D.y, 
                                StartPosition3D.z
                              );
    Hide ();

    // Subscriptions
    DataStorage.Instance.SelectionTower += HandleSelectionTower;
    btnDestroy.Click += HandleClick;
    btnUpgrade.Click += HandleClick;
    btnClose.Click += HandleClick;
  }

  void HandleClick(Button2D btn)
  {
    // Buttons are told apart by a substring of their object name, tested in this order.
    if (btn.name.Contains("close"))
      HideWithMotion();
    else if (btn.name.Contains("upgrade"))
      Upgrade();
    else if (btn.name.Contains("destroy"))
      Destroy();
  }

  /// <summary>
  /// A null tower, or one that is not enabled, for example one still building, is stored and hides
  /// the panel with its buttons off, so no values of an earlier tower are charged or refunded.
  /// </summary>
  void HandleSelectionTower (TDTower tower)
  {
    cTower = tower;

    // The two conditions are exact opposites, so each selection either hides the panel or fills
    // and shows it, never both.
    if (tower == null || !tower.Enable)
    {
      HideWithMotion();
      SetBtnsState(false);
    }
    if (tower != null && tower.Enable)
    {
      CalcAndDisplay();
      ShowWithMotion();
      SetBtnsState(true);
    }
  }

  // ------------------------------------------------ calc and will display-----
  // Calcs the will display.
  void CalcAndDisplay()
  {
    // Both percentages are stored as whole numbers, so 20 becomes 0.2.
    float percUp = DataStorage.Instance.percentageUpgradeValues.resources / 100f;
    float percSkills = DataStorage.Instance.percentageUpgradeValues.skills / 100f;

    txtDescription.LengthMax = 15;
    txtDescription.Text = cTower.tower.title;
    iconTower.sprite = cTower.icon.sprite;
    txtRate.Text = cTower.tower.skill.fireRate.current.ToString();
    txtDamage.Text = cTower.tower.skill.damage.current.ToString();
    txtRay.Text = cTower.tower.skill.range.current.ToString();
    
    // Fire rate carries over unchanged. Damage comes from DataStorage's formula for the current
    // upgrade level.
    upSkill.fireRate.current = cTower.tower.skill.fireRate.current;
    upSkill.damage.current = DataStorage.Instance.IncreaseSkillFormulaUpTower(
                                       cTower.tower.upgradeLevel,
                                       cTower.tower.skill.damage.current);
    // Range grows by the skill percentage and is rounded. For example, range 10 at 20% gives 12.
    upSkill.range.current = Mathf.RoundToInt(cTower.tower.skill.range.current 
                                          + cTower.tower.skill.range.current 
                                            * percSkills);

    // The upgrade cost is the tower's stored resource raised by percUp, shown with a leading
    // minus. For example, 100 gold at 20% shows "-120".
    txtUpgradeGold.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.gold 
                                              + cTower.tower.resource.gold 
                                                * percUp);
    txtUpgradeRock.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.rock
                                              + cTower.tower.resource.rock 
                                            * percUp);
    txtUpgradeWood.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.wood
                                              + cTower.tower.resource.wood 
                                            * percUp);
    // The refund is the stored resource cut by percUp, shown with a plus. For example, 100 gold at
    // 20% shows "+80".
    txtDestroyGold.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.gold - cTower.tower.resource.gold * percUp);
    txtDestroyRock.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.rock - cTower.tower.resource.rock * percUp);
    txtDestroyWood.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.wood - cTower.tower.resource.wood * percUp);
  }
  // -------------------------------------------------------- upgrade -----
  // Ups the grade.
  void Upgrade ()
  {
    // Costs come back from the labels written by CalcAndDisplay. Abs drops the minus, so "-120"
    // gives 120. The labels must hold plain integers, or Convert.ToInt32 throws.
    int gold = Mathf.Abs(System.Convert.ToInt32(txtUpgradeGold.Text));
    int rock = Mathf.Abs(System.Convert.ToInt32(txtUpgradeRock.Text));
    int wood = Mathf.Abs(System.Convert.ToInt32(txtUpgradeWood.Text));

    if (gold <= DataStorage.Instance.Gold 
      && rock <= DataStorage.Instance.Rock 
        && wood <= DataStorage.Instance.Wood)
    {
      DataStorage.Instance.Gold -= gold;
      DataStorage.Instance.Rock -= rock;
      DataStorage.Instance.Wood -= wood;

      cTower.Upgrade ();

      // The precomputed next-level stats are copied onto the tower after its own Upgrade call.
      cTower.tower.skill.fireRate.current = upSkill.fireRate.current;
      cTower.tower.skill.damage.current = upSkill.damage.current;
      cTower.tower.skill.range.current = upSkill.range.current;

      // The price just paid becomes the tower's resource, which is the base for the next upgrade
      // and refund.
      cTower.tower.resource.gold = gold;
      cTower.tower.resource.rock = rock;
      cTower.tower.resource.wood = wood;

      // Recomputes from the new values, so costs climb: 120 paid at 20% now shows "-144", with a
      // refund of "+96".
      CalcAndDisplay();

      StartCoroutine("HideButtons");
    }
    else
    {
      SoundStorage.Instance.PlayMobile("no_enoght_resources", this.gameObject);

      // Only the resources that fall short are highlighted red.
      if (gold > DataStorage.Instance.Gold)
      {
        txtUpgradeGold.Highlight(Color.red);
      }
      if (rock > DataStorage.Instance.Rock)
      {
        txtUpgradeRock.Highlight(Color.red);
      }
      if (wood > DataStorage.Instance.Wood)
      {
        txtUpgradeWood.Highlight(Color.red);
      }
    }
  }
  
  // -------------------------------------------------- hide buttons -----
  // Hides the buttons.
  IEnumerator HideButtons () 
  {
    SetBtnsState (false);
    
    // The wait uses timeToBuild of the tower selected when the coroutine starts.
    yield return new WaitForSeconds(cTower.tower.skill.timeToBuild);
    
    SetBtnsState (true);
  }
  
  void SetBtnsState(bool state)
  {
    btnDestroy.Enable = state;
    btnUpgrade.Enable = state;
  }

  // ---------------------------------------------------------- destroy -----
  // Destroys this instance.
  void Destroy ()
  {
    // Refunds are parsed from the "+" labels set by the last CalcAndDisplay; Convert.ToInt32
    // accepts the leading plus.
    DataStorage.Instance.Gold += System.Convert.ToInt32(txtDestroyGold.Text);
    DataStorage.Instance.Rock += System.Convert.ToInt32(txtDestroyRock.Text);
    DataStorage.Instance.Wood += System.Convert.ToInt32(txtDestroyWood.Text);

    if (cTower != null)
    {
      cTower.Destroy ();
    }
    
    DataStorage.Instance.SelectedTower = null;
  }
  
  // ------------------------------------------------------- destroy -----
  // Destroys this instance.
  void OnDestroy()
  {
    // UnSubscriptions
    DataStorage.Instance.SelectionTower -= HandleSelectionTower;
    btnDestroy.Click -= HandleClick;
    btnUpgrade.Click -= HandleClick;
    btnClose.Click -= HandleClick;
  }
}
