// Stand-in for the NativeShare plug-in (the device's share sheet: plain stand-in). Share prints the
// file, subject and text on the host's output.
using UnityEngine;

public class NativeShare
{
    string file, subject, text;

    public NativeShare AddFile(string filePath, string mime = null)
    {
        file = filePath;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share() => Host.show($"share: file \"{file}\" subject \"{subject}\" text \"{text}\"");
}
