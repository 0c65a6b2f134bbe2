/*
 * Gates achievement reports through Archivement.ReportProgress using one-way flags. Start or
 * marker calls arm a report, hit or stop calls veto it, and end calls report only when armed and
 * not vetoed. No method clears a flag.
 */
using UnityEngine;

public class AchievementBaseclass : MonoBehaviour {
	public bool B_StartAchivement;
	public bool B_GetHit;
	bool b_banjo;
	bool b_prisoner;
	public bool B_StartResetAchievement;
	bool B_Reset;

	public void StartAchievement()
	{
		B_StartAchivement = true;
	}
	public void EndAchivement(string ID)
	{
		if(B_StartAchivement && !B_GetHit)
			Archivement.ReportProgress(ID);
	}
	public void StopAchivement()
	{
		B_GetHit = true;
	}
	public void Banjo()
	{
		b_banjo = true;
	}
	public void Flute()
	{
		// Reports "4" only if Banjo ran earlier; calling Flute first reports nothing.
		if(b_banjo)
			Archivement.ReportProgress("4");
	}
	public void PrisonerGetHit()
	{
		b_prisoner = true;
	}
	public void Report()
	{
		if(!b_prisoner)
			Archivement.ReportProgress("8");
	}
    public void StartAchievementReset()
    {
        B_StartResetAchievement = true;
    }
    public void StopAchievementReset()
    {
        B_Reset = true;
    }
    public void EndAchievementReset(string ID)
    {
        if (B_StartResetAchievement && !B_Reset)
            Archivement.ReportProgress(ID);
    }
}
