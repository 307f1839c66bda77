/*
 * Shows one hero at a time from the children of the object tagged "UserHeroesRepo". It steps
 * forward or back with wraparound and saves the index to UIManager.CurrentSelectedHero. Enabling
 * or disabling this component also shows or hides that parent object.
 */
using UnityEngine;

public class UserHeroSelection : MonoBehaviour
{
    [SerializeField] GameObject unlockButton;

    /// <summary>
    /// Filled from the children of the object tagged "UserHeroesRepo"; empty if no such object
    /// exists.
    /// </summary>
    GameObject[] userHeroes;
    int selectedHero;

    /// <summary>
    /// Building the array here ensures it exists before OnEnable, which runs before Start, reads
    /// its Length.
    /// </summary>
    void Awake()
    {
        InitHeroReferences();
    }

    void Start()
    {
        // OnEnable has already run with index 0, so the saved index is applied here and the heroes
        // are shown again.
        selectedHero = UIManager.SharedInstance.CurrentSelectedHero;
        ShowSelectedHero();
    }

    void OnEnable()
    {
        ShowSelectedHero();

        if (userHeroes.Length > 0 && userHeroes[0] != null)
        {
            userHeroes[0].transform.parent.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        ShowSelectedHero();

        if (userHeroes.Length > 0 && userHeroes[0] != null)
        {
            userHeroes[0].transform.parent.gameObject.SetActive(false);
        }
    }


    public void OnNextHeroClicked()
    {
        // Wraps around: with three heroes, index 2 goes to 0, and Previous takes 0 to 2.
        selectedHero++;
        if (selectedHero >= userHeroes.Length)
        {
            selectedHero = 0;
        }
        ShowSelectedHero();

        Debug.Log("OnNextHeroClicked: check if hero is locked/unlocked and show/hide unockButton and update selected character");

        UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
    }

    public void OnPreviousHeroClicked()
    {
        selectedHero--;
        if (selectedHero < 0)
        {
            selectedHero = userHeroes.Length - 1;
        }
        ShowSelectedHero();

        Debug.Log("OnNextHeroClicked: check if hero is locked/unlocked and show/hide unockButton and update selected character");

        UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
    }

    public void OnHeroUnlockClicked()
    {
        Debug.Log("OnHeroUnlockClicked: check and unlock vehicle.");
    }


    #region HELPERS
    void InitHeroReferences()
    {
        GameObject heroesParent = GameObject.FindGameObjectWithTag("UserHeroesRepo");
        userHeroes = new GameObject[0];
        if (heroesParent != null)
        {
            Transform t = heroesParent.transform;
            // One slot per direct child, in hierarchy order, so the index matches sibling
            // position.
            userHeroes = new GameObject[t.childCount];
            for (int i = 0; i < userHeroes.Length; i++)
            {
                userHeroes[i] = t.transform.GetChild(i).gameObject;
            }
        }
    }

    void ShowSelectedHero()
    {
        // References are rebuilt if there are none or the first hero object was destroyed, for
        // example after a scene change.
        if (userHeroes.Length == 0 || userHeroes[0] == null)
        {
            InitHeroReferences();
        }

        for (int i = 0; i < userHeroes.Length; i++)
        {
            if (selectedHero == i)
            {
                userHeroes[i].SetActive(true);
            }
            else
            {
                userHeroes[i].SetActive(false);
            }
        }
    }
    #endregion
}
