// The start: plays the game's main flow as the engine would. Scene 0 (start menu); after its wait,
// Play, a tank for each player, the arena; then frames until one player has won three rounds.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

int tank1 = args.Length > 0 ? int.Parse(args[0]) : 1;
int tank2 = args.Length > 1 ? int.Parse(args[1]) : 2;
if (tank1 < 0 || tank1 > 2 || tank2 < 0 || tank2 > 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- [player 1's tank button, 0-2] [player 2's, 0-2]");
    return 2;
}

Scenes.Register();
SceneManager.LoadScene(0);
Host.Run(1.5f);
StartMenu menu = Object.FindObjectsOfType<StartMenu>()[0];
menu.Button_Play();
menu.Button_Tank(tank1);
menu.Button_Tank(tank2);
menu.Button_Location(1);
Console.WriteLine($"Arena: player 1 drives tank {Global.player_1_tank_ID}, player 2 tank {Global.player_2_tank_ID}");

VictoryCounter round = null;
bool counted = false;
for (int frame = 0; frame < 50 * 60 * 30; frame++)
{
    Arena.Frame();
    VictoryCounter counter = GameObject.Find("VictoryCounter_Canvas")?.GetComponent<VictoryCounter>();
    if (counter != round)
    {
        if ((object)round != null && !counted) Console.WriteLine("Round drawn: both tanks died");
        round = counter;
        counted = false;
    }
    if (counter == null || counted || !counter.CounterPrefab.activeSelf) continue;
    counted = true;
    if (counter.winnerPrefab.activeSelf)
    {
        Console.WriteLine("Winner: " + counter.winner_red_text_AR[0].text + counter.winner_blue_text_AR[0].text);
        Host.Run(5.5f);
        return 0;
    }
    Console.WriteLine($"Round won: player 1 has {counter.player_1_red_text_AR[0].text}, player 2 has {counter.player_2_blue_text_AR[0].text}");
}
Console.WriteLine("No winner after 30 minutes of play");
return 1;
