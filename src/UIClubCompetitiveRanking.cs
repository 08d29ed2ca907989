/*
 * Builds the club leaderboard screen: on Awake it asks ClubManager for leaderboards, then fills
 * three tables with rank plates from the prefab, or hides its parent object if the request fails.
 */
using UnityEngine;

public class UIClubCompetitiveRanking : MonoBehaviour {

    [SerializeField] private GameObject ClubRankPlatePrefab;
    [SerializeField] private UITable TopThreeGrid;
    [SerializeField] private UITable YourRankGrid;
    [SerializeField] private UITable TopTenGrid;
    [SerializeField] private GameObject childTween;

	void Awake()
    {
        ClubManager.GetLeaderboards(LeaderboardSyncCallback);
	}

    private void LeaderboardSyncCallback(bool success)
    {
        if (success)
        {
            SetupPlates();
            NGUITools.SetActive(childTween, true);
        }
        else
        {
            Debug.LogError("Failure to sync after LeaderboardSyncCallback.");
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
    }

    private void SetupPlates()
    {
        ClearPlates(this.TopThreeGrid);
        ClearPlates(this.YourRankGrid);

        // Top-three and top-ten tables use the single gradient tile; the player's own table
        // alternates colors.
        this.CreatePlates(ClubManager.getLeaderboardTop(3), this.TopThreeGrid, true);
        this.CreatePlates(ClubManager.leaderboard, this.YourRankGrid);

        this.CreatePlates(ClubManager.getLeaderboardTop(10), this.TopTenGrid, true);
    }

    public void CreatePlates(System.Collections.Generic.List<ClubStat> clubsList, UITable grid, bool defaultSprite = false)
    {
        int stopCount = clubsList.Count;
        Debug.Log("Creating "+stopCount+" plates");
        for (int i = 0; i < stopCount; i++)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, ClubRankPlatePrefab);
            UIClubRankPlate plate = obj.GetComponent<UIClubRankPlate>();
            // Zero-padded names such as '007_ClubRankPlate' keep the plates in list order when
            // sorted by name.
            plate.gameObject.name = i.ToString("000") + "_ClubRankPlate";
            string gradient = "tile_gradient_01";
            if (false == defaultSprite)
            {
                // Even rows get tile_color_02 and odd rows tile_color_01, so neighbouring rows
                // differ.
                gradient = (0 == i % 2 ? "tile_color_02" : "tile_color_01");
            }
            plate.Init(clubsList[i], gradient);
            // The table is repositioned after each plate, so layout is redone once per added row.
            grid.Reposition();
        }
    }

    public void ClearPlates(UITable grid)
    {
        // dunno why given list would be null?
        if (null == this.transform || null == grid || null == grid.transform || grid.children.Count <= 0) return;

        // Removal stops at the first null child, leaving any children after it in place.
        for (int i = 0; i < grid.children.Count; i++)
        {
            if (null == grid.children[i])
            {
                break;
            }
            NGUITools.Destroy(grid.children[i].gameObject);
        }
    }
}
