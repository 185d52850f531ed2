/*
 * Describes one mission for display: name, location text, description, and done, current, locked
 * and downloaded flags, plus a total kill count. The copying constructor takes name, location,
 * description and the done and current flags, then parses Location into a Vector3 using the given
 * delimiter. The locked flag, downloaded flag and kill count are not carried over, so a copy
 * starts locked with zero kills.
 */
using System.Globalization;
using UnityEngine;

public class Mission
{

    /// <summary>
    /// A mission is locked until setIsMissionLocked(false) is called.
    /// </summary>
    private bool isLocked = true;

    public string Name;

    public string Location;

    public string Description;

    private bool isDone;
    private bool isCurrent;
    private bool isDownloaded;

    private int totalKills;

    private Vector3 position;

    /// <summary>
    /// These values are positions in the mission prefab's transform list, and LENGTH is the number
    /// of parts, 6.
    /// </summary>
    public enum MissionPrefabParts
    {
        MAINHOLDER,
        NAME,
        STAR,
        DOT,
        BACKGROUND,
        LOCKEDICON,
        LENGTH
    }

    public Mission()
    {
        Name = "Unknow Mission";
        // The default location uses ':' between X, Y and Z.
        Location = "0:0:0";
    }

    public Mission(Mission mission, char delimiter)
    {
        Name = mission.Name;
        Location = mission.Location;
        Description = mission.Description;
        setIsMissionDone(mission.isMissionDone());
        setIsMissionCurrent(mission.isMissionCurrent());
        extractPosition(Location, delimiter);
    }
    
    /// <summary>
    /// Example: "1.5:2:0" with ':' gives (1.5, 2, 0). The invariant culture reads '.' as the
    /// decimal mark on every device locale. A count other than three is logged, and position stays
    /// at its default zero vector. Text that is not a number makes float.Parse throw.
    /// </summary>
    private void extractPosition(string currentPosition, char delimiter)
    {
        string[] position = currentPosition.Split(delimiter);
        if (position.Length == 3)
        {
            float xPos = float.Parse(position[0], CultureInfo.InvariantCulture);
            float yPos = float.Parse(position[1], CultureInfo.InvariantCulture);
            float zPos = float.Parse(position[2], CultureInfo.InvariantCulture);

            setVector3Position(xPos, yPos, zPos);
        }
        else
        {
            Debug.LogError("Length is not equal to 3! It should be 3 for X, Y and Z!!!");
        }
        
    }

    public void setIsDownloaded(bool downloaded)
    {
        this.isDownloaded = downloaded;
    }

    public bool isMissionDownloaded()
    {
        return this.isDownloaded;
    }
    
    public int getTotalKills()
    {
        return this.totalKills;
    }

    /// <summary>
    /// The kill total is stored exactly as passed.
    /// </summary>
    public void setTotalKills(int newHighScore)
    {
        this.totalKills = newHighScore;
    }

    public bool isMissionDone()
    {
        return this.isDone;
    }

    public void setIsMissionDone(bool done)
    {
        this.isDone = done;
    }

    public bool isMissionCurrent()
    {
        return this.isCurrent;
    }

    public void setIsMissionCurrent(bool current)
    {
        this.isCurrent = current;
    }

    public void setIsMissionLocked(bool locked)
    {
        this.isLocked = locked;
    }

    public bool isMissionLocked()
    {
        return this.isLocked;
    }

    private void setVector3Position(float x, float y, float z)
    {
        this.position = new Vector3(x, y, z);
    }

    public Vector3 getVector3Position()
    {
        return this.position;
    }

}
