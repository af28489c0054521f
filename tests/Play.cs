using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Drives the game as the host does: the scene of host/Scene.cs and the host's typed commands.
/// </summary>
static class Play {

	public static TableController Table {
		get { return TableController.GetInstance( ); }
	}

	public static Player You {
		get { return Table.mainPlayer; }
	}

	/// <summary>
	/// Runs the commands and returns what the game printed, standard output and error together.
	/// </summary>
	public static string Do(params string[] lines) {
		StringWriter sw = new StringWriter( );
		TextWriter out0 = Console.Out, err0 = Console.Error;
		Console.SetOut( sw );
		Console.SetError( sw );
		try {
			foreach( string line in lines ) {
				Program.Run( line );
			}
		} finally {
			Console.SetOut( out0 );
			Console.SetError( err0 );
		}
		return sw.ToString( );
	}

	public static string Start() {
		Scene.Build( );
		return Do( "wait 1.5" );
	}

	public static string Register(string name) {
		return Do( "send Game ShowRegisterForm", "wait 1.1", "type RegisterForm/Username " + name,
			"type RegisterForm/Email " + name + "@mail.example", "type RegisterForm/Password secret",
			"send RegisterForm Register", "wait 1" );
	}

	public static string Login(string name, string password) {
		return Do( "type LoginForm/Username " + name, "type LoginForm/Password " + password, "send LoginForm Login", "wait 2" );
	}

	/// <summary>
	/// An account made on the server stand-in, with its statistics, as another game would leave it.
	/// </summary>
	public static void Account(string name, Dictionary<string, int> stats) {
		PlayFabClientAPI.RegisterPlayFabUser( new RegisterPlayFabUserRequest { Username = name, Password = "secret", DisplayName = name }, r => { }, e => { } );
		List<StatisticUpdate> list = stats.Select( s => new StatisticUpdate { StatisticName = s.Key, Value = s.Value } ).ToList( );
		PlayFabClientAPI.UpdatePlayerStatistics( new UpdatePlayerStatisticsRequest { Statistics = list }, r => { }, e => { } );
	}

	public static int Stat(string name, string stat) {
		int value = -1;
		PlayFabClientAPI.LoginWithPlayFab( new LoginWithPlayFabRequest { Username = name, Password = "secret" }, r => { }, e => { } );
		PlayFabClientAPI.GetPlayerStatistics( new GetPlayerStatisticsRequest( ), r => value = r.Statistics.Where( s => s.StatisticName == stat ).Select( s => s.Value ).DefaultIfEmpty( -1 ).First( ), e => { } );
		return value;
	}

	/// <summary>
	/// Starts a fresh game as player "bob", on the given drop table rows if any.
	/// </summary>
	public static string NewGame(string rows = null) {
		Start( );
		Register( "bob" );
		if( rows != null ) {
			Table.dropTable = new TextAsset( "type;name;power;dropRate\n" + rows );
		}
		return Do( "send Game ShowGameScreen", "wait 1.5" );
	}

	public static TableCard Card(Func<TableCard, bool> f = null) {
		return Table.grid.slots.Select( s => s.card ).First( c => !c.isDone && ( f == null || f( c ) ) );
	}

	public static string PathOf(Component c) {
		string path = c.name;
		for( Transform t = c.transform.parent; t != null; t = t.parent ) {
			path = t.name + "/" + path;
		}
		return path;
	}

	public static string Pick(TableCard c, float wait = 2f) {
		return Do( "send " + PathOf( c ) + " OnClick", "wait " + wait );
	}

	/// <summary>
	/// Runs the game in half seconds until the condition holds, at most the given game time.
	/// </summary>
	public static string Until(Func<bool> done, float seconds = 60f) {
		string output = "";
		for( float t = 0; t < seconds && !done( ); t += 0.5f ) {
			output += Do( "wait 0.5" );
		}
		return output;
	}

	public static string Look() {
		return Do( "look" );
	}
}
