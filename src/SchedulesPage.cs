/*
 * Adds nothing to UIFantasyPage; UIScheduleListing finds it by type to read schedules.
 */
using UnityEngine;

public class SchedulesPage : UIFantasyPage
{
}
