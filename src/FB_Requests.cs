/*
 * Enums for social requests: gender (Male 1, Female 2), profile image sizes, HTTP methods,
 * permission status, app request state, and request action types ending with Undefined.
 */
using UnityEngine;


public enum FB_Gender
{
	Male = 1,
	Female = 2
}

public enum FB_ProfileImageSize
{
    large,
    normal,
    small,
    square
 }



public enum FB_HttpMethod
{
	GET,
    POST, 
    DELETE
}




public enum FB_PermissionStatus
{

    Granted,
	Declined

}



public enum FB_AppRequestState {

    Pending,
    Deleted
	
}



//--------------------------------------
// Sending App Requests
//--------------------------------------
public enum FB_RequestActionType {
	Send,
	AskFor,
	Turn,
    Undefined
}
