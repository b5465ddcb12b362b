/*
 * Posts four kinds of e-mail registration request (register, send verification mail, validate a
 * code, ask for validation status) as JSON to one fixed endpoint. Each public method replaces the
 * body of one shared message with a request holding its action, the e-mail and any code, then
 * starts the Post coroutine on this component. Post serializes the message, sends it as a UTF-8
 * POST and waits for the reply text.
 */
using MKShared;
using MKShared.Core;
using MKShared.EmailRegistration;
using Newtonsoft.Json;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class UserRegistrationServiceConsumer : UnityEngine.MonoBehaviour
{
    private const string BaseUrl = "https://registration.example/users";
    private readonly MKNetMessage _mkNetMessage;
    
    public UserRegistrationServiceConsumer()
    {
        _mkNetMessage = new MKNetMessage();
    }
    
    public int RegisterEmail(string email)
    {
        _mkNetMessage.body = new MKRequestEmailRegistration { Action = RequestAction.RegisterNewUser, Email = email };
        StartCoroutine(Post(_mkNetMessage));
        return 0;    }
    public bool ValidateEmail(string email, string code)
    {
        _mkNetMessage.body = new MKRequestEmailRegistration { Action = RequestAction.ValidateEmail, Email = email, Code = code };
        StartCoroutine(Post(_mkNetMessage));
        return false;
    }

    public bool SendVerificationEmail(string email)
    {
        _mkNetMessage.body = new MKRequestEmailRegistration { Action = RequestAction.SendVerificationEmail, Email = email };
        StartCoroutine(Post(_mkNetMessage));
        return false;
    }

    public bool ValidationStatus(string email, MonoBehaviour obj)
    {
        _mkNetMessage.body = new MKRequestEmailRegistration { Action = RequestAction.ValidationStatus, Email = email };
        StartCoroutine(Post(_mkNetMessage));
        return false;
    }
    
    private static IEnumerator Post(MKNetMessage message)
    {
        // TypeNameHandling.All writes each object's .NET type name into the JSON, so the concrete
        // request type of the body travels with it.
        var bodyRaw = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All }));
        var request = new UnityWebRequest(UserRegistrationServiceConsumer.BaseUrl, UnityWebRequest.kHttpVerbPOST)
        {
            uploadHandler = new UploadHandlerRaw(bodyRaw),
            downloadHandler = new DownloadHandlerBuffer()
        };
        request.SetRequestHeader("Content-Type", "application/json");
        // Yielding on Send suspends the coroutine until the request completes, so the response
        // text is read only after it arrives.
        yield return request.Send();
        var result = request.downloadHandler.text;
        request.Dispose();
    }
}
