/*
 * Scores where a ball lands on a board of eight coin sectors, lighting and sounding each sector as
 * the ball passes and paying coins when the ball stops. OnEnable rebuilds the sector list and key
 * table, then hides every sector highlight and yellow coin marker. While StartMonitoringPosition
 * is true, Update finds which sector holds the ball each frame and shows its highlight, marker and
 * sound. A separate coroutine started by StartMonitoring polls the ball's speed. When the ball has
 * slowed enough, it stops itself and pays out whatever sector Update last recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrickCoinsObjectController : MonoBehaviour
{
    /// <summary>
    /// Eight sector objects plus the ball. The names of the sector objects must exactly match the
    /// switch labels used below, such as "50" or "1000Up", because GetResult returns item.name.
    /// </summary>
    [SerializeField]
    private GameObject _50Coins, _100Coins, _150Coins,
        _250Coins, _450Coins, _1000CoinsUp,
        _1500Coins, _1000CoinsDown, _whiteBall;

    /// <summary>
    /// Keyed by each sector's GameObject.ToString(), which includes the object's name. Two sectors
    /// with the same name would give the same key, and Dictionary.Add would throw in OnEnable.
    /// </summary>
    private Dictionary<string, Color> _dictionaryColorSectors;

    private List<GameObject> Sectors;
    /// <summary>
    /// Markers indexed 0 to 7 in the same order as Sectors, from 50 through 1000Down. GetCountCoin
    /// needs at least eight entries.
    /// </summary>
    public List<GameObject> YellowMoney;

    /// <summary>
    /// Handle to the most recent MonitoringMoveBall run; StartMonitoring(false) uses it to stop
    /// that run.
    /// </summary>
    private Coroutine StartMonitoringStopMove;
    public bool StartMonitoringPosition { get; set; }
    /// <summary>
    /// Last sector whose sound was played, so MusicSector fires once on entry rather than every
    /// frame.
    /// </summary>
    public string CurerntSector { get; set; }

    /// <summary>
    /// Most recent result from GetResult; the coroutine reads it to decide the payout.
    /// </summary>
    private string NameSectorWin;

    private void OnEnable()
    {
        // Clearing the remembered sector lets the first sector of a new run play its sound again.
        CurerntSector = string.Empty;
        _whiteBall.GetComponent<Rigidbody>().isKinematic = true;
        _whiteBall.GetComponent<Rigidbody>().isKinematic = false;
        _whiteBall.GetComponent<Rigidbody>().angularDrag = 0.45f;
        NameSectorWin = string.Empty;
        StartMonitoringPosition = false;
        // Both collections are rebuilt from scratch on every enable, so disabling and re-enabling
        // the object does not add duplicate entries.
        Sectors = new List<GameObject>(8);
        Sectors.Add(_50Coins);
        Sectors.Add(_100Coins);
        Sectors.Add(_150Coins);
        Sectors.Add(_250Coins);
        Sectors.Add(_450Coins);
        Sectors.Add(_1000CoinsUp);
        Sectors.Add(_1500Coins);
        Sectors.Add(_1000CoinsDown);
        _dictionaryColorSectors = new Dictionary<string, Color>(8);
        _dictionaryColorSectors.Add(_50Coins.ToString(), _50Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_100Coins.ToString(), _100Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_150Coins.ToString(), _150Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_250Coins.ToString(), _250Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_450Coins.ToString(), _450Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_1000CoinsUp.ToString(), _1000CoinsUp.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_1500Coins.ToString(), _1500Coins.transform.GetComponent<SpriteRenderer>().color);
        _dictionaryColorSectors.Add(_1000CoinsDown.ToString(), _1000CoinsDown.transform.GetComponent<SpriteRenderer>().color);
        // Must run after Sectors is built, since ResetColorSector iterates it.
        ResetColorSector();
    }

    void Update()
    {
        if (StartMonitoringPosition)
        {
            // Only x and y are tested, so the ball's depth has no effect on which sector it is in.
            NameSectorWin = GetResult(_whiteBall.transform.position.x, _whiteBall.transform.position.y);
            MusicSector(NameSectorWin);
            // The returned coin count is not used here; the call only switches the matching marker
            // on.
            GetCountCoin(NameSectorWin);
        }
    }

    /// <summary>
    /// Returns the name of the sector whose sprite rectangle strictly contains the point, or an
    /// empty string if none does. As a side effect it shows that sector's highlight and hides every
    /// other one. If rectangles overlap, the later sector in the list wins.
    /// </summary>
    private string GetResult(float positionX, float positionY)
    {
        string nameSector = string.Empty;
        foreach (var item in Sectors)
        {
            // The rectangle is centred on the transform position with the sprite's world-space
            // bounds size. For example, a sector at x = 2 that is 1 wide spans 1.5 to 2.5, and a
            // ball at exactly 2.5 counts as outside.
            float xMin = item.transform.position.x - item.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2;
            float xMax = item.transform.position.x + item.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2;
            float yMin = item.transform.position.y - item.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            float yMax = item.transform.position.y + item.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            if ((positionX > xMin & positionX < xMax) & (positionY < yMax & positionY > yMin))
            {
                item.transform.GetComponent<SpriteRenderer>().enabled = true;
                nameSector = item.name;
            }
            else
            {
                foreach (var itemKey in _dictionaryColorSectors)
                {
                    // Every sector has a key built the same way, so this match always succeeds and
                    // each sector that is not hit gets hidden.
                    if (item.ToString() == itemKey.Key)
                    {
                        item.transform.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
        }
        return nameSector;
    }

    /// <summary>
    /// Hides all sector highlights and then all yellow markers. It relies on OnEnable having filled
    /// Sectors and the key table first.
    /// </summary>
    public void ResetColorSector()
    {
        foreach (var item in Sectors)
        {
            foreach (var itemKey in _dictionaryColorSectors)
            {
                if (item.ToString() == itemKey.Key)
                {
                    item.transform.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
        ResetYellowMoney();
    }

    public void ResetYellowMoney()
    {
        foreach (var item in YellowMoney)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Disabling the object means the next enable runs OnEnable again and starts from a clean
    /// state.
    /// </summary>
    public void DeactiveSectors()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each true call starts a new loop and replaces the stored handle, so a false call stops only
    /// the latest one.
    /// </summary>
    public void StartMonitoring(bool state)
    {
        if (state)
        {
            StartMonitoringStopMove = StartCoroutine(MonitoringMoveBall());
        }
        else if (StartMonitoringStopMove != null)
        {
            StopCoroutine(StartMonitoringStopMove);
        }
    }

    private IEnumerator MonitoringMoveBall()
    {
        while (true)
        {
            // The ball's speed is checked ten times a second rather than every frame.
            yield return new WaitForSeconds(0.1f);
            // sqrMagnitude is the squared speed, so the threshold constant is compared in squared
            // units.
            if (_whiteBall.GetComponent<Rigidbody>().velocity.sqrMagnitude > Constance.MinVelocityBallsAfterHeSleep)
            {

            }
            else
            {
                _whiteBall.GetComponent<Rigidbody>().isKinematic = true;
                _whiteBall.GetComponent<Rigidbody>().isKinematic = false;
                // The coroutine stops itself here. Unity only stops it at its next yield, so the
                // rest of this step, including the payout below, still runs once.
                StartMonitoring(false);
                // Turning the flag off freezes NameSectorWin at the sector the ball rested in,
                // because Update no longer overwrites it.
                StartMonitoringPosition = false;
                // If the ball stopped outside every sector, the name is empty, no case matches,
                // and no coins are added. CheckState is not called in that case either. Both 1000
                // sectors pay the same amount.
                switch (NameSectorWin)
                {
                    case "50":
                        GameSceneUIController.Instance.AddCountCoins(50);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "100":
                        GameSceneUIController.Instance.AddCountCoins(100);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "150":
                        GameSceneUIController.Instance.AddCountCoins(150);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "250":
                        GameSceneUIController.Instance.AddCountCoins(250);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "450":
                        GameSceneUIController.Instance.AddCountCoins(450);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "1000Up":
                        GameSceneUIController.Instance.AddCountCoins(1000);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "1500":
                        GameSceneUIController.Instance.AddCountCoins(1500);
                        GameSceneUIController.Instance.CheckState();
                        break;
                    case "1000Down":
                        GameSceneUIController.Instance.AddCountCoins(1000);
                        GameSceneUIController.Instance.CheckState();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Shows only the marker for the named sector and hides the other seven, then returns that
    /// sector's coin value. For example, "250" leaves only index 3 active and returns 250. An
    /// unknown or empty name changes no markers and returns 0.
    /// </summary>
    private int GetCountCoin(string name)
    {
        switch (name)
        {
            case "50":
                YellowMoney[0].SetActive(true);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 50;
            case "100":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(true);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 100;
            case "150":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(true);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 150;
            case "250":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(true);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 250;
            case "450":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(true);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 450;
            case "1000Up":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(true);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(false);
                return 1000;
            case "1500":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(true);
                YellowMoney[7].SetActive(false);
                return 1500;
            case "1000Down":
                YellowMoney[0].SetActive(false);
                YellowMoney[1].SetActive(false);
                YellowMoney[2].SetActive(false);
                YellowMoney[3].SetActive(false);
                YellowMoney[4].SetActive(false);
                YellowMoney[5].SetActive(false);
                YellowMoney[6].SetActive(false);
                YellowMoney[7].SetActive(true);
                return 1000;
        }
        return 0;
    }

    /// <summary>
    /// Plays a sector's clip only when the ball enters a sector other than the one last sounded. An
    /// empty name leaves CurerntSector unchanged, so leaving a sector and re-entering it without
    /// touching another one stays silent. The two 1000 sectors share one clip, but as separate
    /// names each still triggers it on entry.
    /// </summary>
    private void MusicSector(string sectorName)
    {
        if(sectorName == "50" && CurerntSector != "50")
        {
            CurerntSector = "50";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_50, 1f);
        }
        if (sectorName == "100" && CurerntSector != "100")
        {
            CurerntSector = "100";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_100, 1f);
        }
        if (sectorName == "150" && CurerntSector != "150")
        {
            CurerntSector = "150";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_150, 1f);
        }
        if (sectorName == "250" && CurerntSector != "250")
        {
            CurerntSector = "250";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_250, 1f);
        }
        if (sectorName == "450" && CurerntSector != "450")
        {
            CurerntSector = "450";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_450, 1f);
        }
        if (sectorName == "1500" && CurerntSector != "1500")
        {
            CurerntSector = "1500";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_1500, 1f);
        }
        if (sectorName == "1000Up" && CurerntSector != "1000Up")
        {
            CurerntSector = "1000Up";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_1000, 1f);
        }
        if (sectorName == "1000Down" && CurerntSector != "1000Down")
        {
            CurerntSector = "1000Down";
            SoundManager.Instance.PlaySound(SoundManager.Instance.Coins_1000, 1f);
        }
    }
}
