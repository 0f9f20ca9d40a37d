// The example program: it does Unity's part on the stand-in in stubs/. It builds the scenes in code
// and plays them from standard input, one step a line:
//   [N] [KEY ...]   holds those keys (KeyCode names) for N frames, 1 by default; a blank line is one frame
//   click NAME      calls NAME() on every active behaviour that has it, as a UI button would
// After each line it prints what a screen would show: the scene, the time scale, and each active object
// with a sprite (its position) or a UI image (its sprite's name).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
Engine.Frame();
if (Engine.scene == null) return 1;

string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    if (words.Count == 2 && words[0] == "click") Engine.Click(words[1]);
    else
    {
        int frames = words.Count > 0 && int.TryParse(words[0], out var n) ? n : 0;
        if (frames > 0) words.RemoveAt(0);
        else frames = 1;
        var unknown = words.FirstOrDefault(w => !Enum.TryParse(w, out KeyCode key) || !Enum.IsDefined(key) || char.IsDigit(w[0]));
        if (unknown != null)
        {
            Console.WriteLine("Unknown key: " + unknown);
            continue;
        }
        var keys = words.Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys);
    }
    Console.WriteLine($"[{Engine.scene} x{Time.timeScale}] " + string.Join(" | ", Engine.Active()
        .Select(o => o.GetComponent<Image>() is Image image ? $"{o.name}: {image.sprite?.name}"
            : o.GetComponent<SpriteRenderer>() != null ? $"{o.name} {(Vector2)o.transform.position}" : null)
        .Where(shown => shown != null)));
}
return 0;
