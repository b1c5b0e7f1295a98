/*
 * Wraps one Unity WWW request and reports its outcome through the LoadComplete event. The caller
 * creates the loader, subscribes, and runs load as a coroutine from a MonoBehaviour. Passing a
 * form makes the request a POST. With forceNoCache set, both constructors append an r query
 * parameter taken from Randomizer.
 */
using System;
using System.Collections;
using UnityEngine;

public class HTTPLoader {
    public delegate void LoadCompleteListener (HTTPResult result);
    public event LoadCompleteListener LoadComplete;

	private WWWForm formData = null;
	private string url;

    public struct HTTPResult {
        public string content;
        public string error;
        public HTTPResult(string _content, string _error) {
            content = _content;
            error	= _error;
        }
    };

    public static bool forceNoCache = false;

    public HTTPLoader(string address) {
		url = address;
        if(forceNoCache) {
            Randomizer r = new Randomizer(1, 10000);
            // The separator depends on whether a query already exists: "a.php" becomes "a.php?r=N"
            // and "a.php?x=1" becomes "a.php?x=1&r=N".
            if (url.Contains("?"))
            {
                url = url + "&r=" + r.getSemi().ToString();
            }
            else 
            {
                url = url + "?r=" + r.getSemi().ToString();
            }
		}
	}

	public HTTPLoader(string address, WWWForm data) {
		url 	= address;
        if(forceNoCache) {
            Randomizer r = new Randomizer(1, 10000);
            if (url.Contains("?"))
            {
                url = url + "&r=" + r.getSemi().ToString();
            }
            else 
            {
                url = url + "?r=" + r.getSemi().ToString();
            }
		}
		formData = data;
	}

    public string address
    {
        get {
            return this.url;
        }
    }

    public IEnumerator load () {
        WWW loader;

        if (formData != null) {
			loader = new WWW(url, formData);
		} else {
	        loader = new WWW(url);		
		}

        yield return loader;
        // Handlers run half a second after the download ends. A null or empty error both count as
        // success; on failure, content is empty.
        yield return new WaitForSeconds(0.5f);
        if(LoadComplete != null) {
            if(loader.error == string.Empty || loader.error == null) {
                LoadComplete(new HTTPResult(loader.text, string.Empty));
            } else {
                LoadComplete(new HTTPResult(string.Empty, loader.error));
            }
        }
	}

    public object dispatchEvent(WWW loader) {
        // Unlike load, this passes text and error through together, with no delay.
        LoadComplete(new HTTPResult(loader.text, loader.error));
        return null;
    }
}
