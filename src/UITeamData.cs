/*
 * Plain data for one team: staff and contact strings, record counters, staff name lists and its
 * players. The lists start empty rather than null, so loops over them need no null check.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITeamData
{
    public string name;
    public string last_update;
    public string governor;
    public string head_coach;
    public string company_address;
    public string contact_number;
    public string website;
    public int image_number;
    public int wins;
    public int loses;
    public int streak;
    public float percentage;
    public List<string> alt_governor = new List<string>();
    public List<string> asst_coaches = new List<string>();
    public List<UIPlayerData> players = new List<UIPlayerData>();
}
