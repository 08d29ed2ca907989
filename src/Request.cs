/*
 * Holds a request's base URL, method and parameters; getFullUrl concatenates URL and method with
 * no separator, so "api/" plus "login" gives "api/login".
 */
using UnityEngine;
using System.Collections.Generic; 

public class Request
{
    private string url;
    public string method;
    public Dictionary<string, string> parameters;

    public Request(string url, string method, Dictionary<string, string> parameters)
    {
        this.url = url;
        this.method = method;
        this.parameters = parameters;
    }

    public string getFullUrl()
    {
        return this.url + this.method;
    }
}
