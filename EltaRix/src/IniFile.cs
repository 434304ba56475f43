/*
 * Works on the whole file on each call: every public method reads all lines again through Lines,
 * finds the section and key with Find, and the writing methods rewrite the full file with
 * File.WriteAllLines. Nothing is cached, so changes made to the file between calls are seen, and a
 * missing file reads as having no lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Lee y escribe archivos INI ([Seccion] y Clave=Valor) sin kernel32; secciones y claves sin
/// distinguir mayúsculas. Sin ruta usa el .ini con el nombre del ejecutable.
/// </summary>
public class IniFile
{
    private readonly string path;

    public IniFile(string iniPath) : this(iniPath, false)
    {
    }

    public IniFile(string iniPath, bool crear)
    {
        // A null path becomes the process's friendly name without ".exe" plus ".ini", e.g.
        // "App.exe" gives "App.ini", and FileInfo turns a relative path into a full one using the
        // current directory.
        path = new FileInfo(iniPath ?? AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "") + ".ini").FullName;
        if (crear && !File.Exists(path))
            File.WriteAllText(path, "");
    }

    private List<string> Lines()
    {
        return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
    }

    private static bool IsSection(string line, string section)
    {
        string t = line.Trim();
        return t.StartsWith("[") && t.EndsWith("]") && string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
    }

    // Índice de la línea de la clave dentro de la sección (-1 si no está) y el final de la sección.
    private static int Find(List<string> lines, string key, string section, out int start, out int end)
    {
        // The first matching header wins. The loop stops end at the next line starting with "[" or
        // at the end of the list, so end is also where a new key is inserted. Only the first
        // matching key counts, and a line whose "=" is at position 0 is never taken as a key.
        start = lines.FindIndex(l => IsSection(l, section));
        end = start;
        if (start < 0) return -1;
        int found = -1;
        for (end = start + 1; end < lines.Count && !lines[end].TrimStart().StartsWith("["); end++)
        {
            int eq = lines[end].IndexOf('=');
            if (found < 0 && eq > 0 && string.Equals(lines[end].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                found = end;
        }
        return found;
    }

    public string Read(string key, string section = null)
    {
        List<string> lines = Lines();
        // A null section means the header "[]"; a missing section or key reads as an empty string,
        // and the value is everything after the first "=", trimmed.
        int i = Find(lines, key, section ?? "", out int start, out int end);
        return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
    }

    public void Write(string key, string value, string section = null)
    {
        List<string> lines = Lines();
        int i = Find(lines, key, section ?? "", out int start, out int end);
        // An existing key is replaced in place using the caller's key casing; a missing key goes
        // at the end of its section, before the next header; a missing section is appended at the
        // end of the file with the key, written as "[]" when section is null.
        if (i >= 0)
            lines[i] = key + "=" + value;
        else if (start >= 0)
            lines.Insert(end, key + "=" + value);
        else
            lines.AddRange(new[] { "[" + section + "]", key + "=" + value });
        File.WriteAllLines(path, lines);
    }

    public bool KeyExists(string key, string section = null)
    {
        return Find(Lines(), key, section ?? "", out int start, out int end) >= 0;
    }

    public void DeleteKey(string key, string section = null)
    {
        List<string> lines = Lines();
        int i = Find(lines, key, section ?? "", out int start, out int end);
        if (i < 0) return;
        lines.RemoveAt(i);
        File.WriteAllLines(path, lines);
    }

    public void DeleteSection(string section = null)
    {
        List<string> lines = Lines();
        // Find is called with an empty key only to get start and end, so RemoveRange drops the
        // header and every line up to the next header.
        Find(lines, "", section ?? "", out int start, out int end);
        if (start < 0) return;
        lines.RemoveRange(start, end - start);
        File.WriteAllLines(path, lines);
    }
}
