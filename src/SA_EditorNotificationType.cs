/*
 * Editor notification kinds: message, achievement, leaderboards, or error, numbered from zero.
 */
using UnityEngine;

public enum SA_EditorNotificationType  {

    Message,	
    Achievement,
    Leaderboards,
    Error
}
