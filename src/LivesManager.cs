/*
 * Shows one icon per life of the Player's Health and matches the icon count to CurrentHealth every
 * frame. Start finds the object named Player, reads its health and lays out that many icons in a
 * row to the right of this object. Update then removes icons from the end or appends new ones when
 * health changes. _remainingLife is kept equal to the number of icons in _totalLives after each
 * change.
 */
using System.Collections.Generic;
using UnityEngine;

public class LivesManager : MonoBehaviour {

    public GameObject lifePrefab;
    /// <summary>
    /// Horizontal distance between neighbouring life icons, in world units.
    /// </summary>
    public float LIFE_UI_SPACE = 0.5f;

    private GameObject _playerObject;
    private Player _player;
    private Health _currentHealth;

    private int _remainingLife;
    private List<GameObject> _totalLives = new List<GameObject>();
    
    // Use this for initialization
    void Start () {
        _playerObject = GameObject.Find("Player");
        _player = _playerObject != null ? _playerObject.GetComponent<Player>() : null;
        _currentHealth = _player != null ? _player.GetComponent<Health>() : null;
        // A missing Player or Health gives zero lives, which is logged as an error.
        _remainingLife = _currentHealth != null ? _currentHealth.CurrentHealth: 0;
        if(_remainingLife == 0)
        {
            Debug.LogError("Something is Wrong...");
        }
        instantiateLife();
    }
	
	// Update is called once per frame
	void Update () {
        syncLives();
    }

    public int getLivesLeft()
    {
        return _remainingLife;
    }

    public void resetToZero()
    {
        // Removes every icon and sets the count to zero; if health stays above zero, the next
        // syncLives adds the icons back.
        deductLives(0);
    }

    private void instantiateLife()
    {
        float currentX = this.gameObject.transform.position.x;
        float currentY = this.gameObject.transform.position.y;
        float currentZ = this.gameObject.transform.position.z;
        for(int i = 0; i < _remainingLife; i++)
        {
            // X grows before each placement, so the first icon already sits one LIFE_UI_SPACE to
            // the right of this object.
            currentX += LIFE_UI_SPACE;
            Vector3 lifePosition = new Vector3(currentX, currentY, currentZ);
            GameObject life = Instantiate(lifePrefab, lifePosition, this.gameObject.transform.rotation);
            _totalLives.Add(life);
        }
    }

    public void deductLives(int updatedLifeCount)
    {
        // Example: 3 icons and updatedLifeCount 1 destroy the icons at indices 2 and then 1,
        // leaving 1. A count at or above the current one removes nothing.
        for (int i = _remainingLife; i > updatedLifeCount; i--)
        {
            GameObject life = _totalLives[i-1];
            GameObject.DestroyObject(life);
            _totalLives.RemoveAt(i-1);
            _remainingLife = _totalLives.Count;
        }
    }
    
    /// <summary>
    /// Adds icons after the last one, or from this object's position when none is left.
    /// </summary>
    public void addLives(int newLivesCount)
    {
        // Example: 1 life and newLivesCount 3 give diffLives 2, so two icons are placed one
        // LIFE_UI_SPACE apart after the last. A lower count makes diffLives negative and adds
        // nothing.
        int diffLives = newLivesCount - _remainingLife;
        for (int i = 0; i < diffLives; i++)
        {
            GameObject objLife = _totalLives.Count > 0 ? _totalLives[_totalLives.Count-1] : null;
            Vector3 currentPos = objLife != null ? objLife.transform.position : this.gameObject.transform.position;
            float newX = currentPos.x + LIFE_UI_SPACE;
            Vector3 lifePosition = new Vector3(newX, currentPos.y, currentPos.z);
            GameObject life = Instantiate(lifePrefab, lifePosition, this.gameObject.transform.rotation);
            _remainingLife = newLivesCount;
            _totalLives.Add(life);
        }
    }

    private void syncLives()
    {
        // Negative health is ignored here, and equal counts skip all work.
        if (_remainingLife != _currentHealth.CurrentHealth && _currentHealth.CurrentHealth >= 0)
        {
            if (_currentHealth.CurrentHealth < _remainingLife)
            {
                Debug.Log("Deduct Life...");
                deductLives(_currentHealth.CurrentHealth);
            }
            else
            {
                Debug.Log("Add Life...");
                addLives(_currentHealth.CurrentHealth);
            }
            
        }
    }
}
