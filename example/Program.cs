using extrastrings;

// The game's part: each call hands the page a script, which the engine stand-in prints.
extrastringsclass.extra_strings_webgl("banner-728x90", "https://game.example/play", "app-123");
extrastringsclass.newtab_webgl("https://www.id.net/profile/player-1");
extrastringsclass.extra_strings_webplayer("banner-728x90", "https://game.example/play", "app-123");
extrastringsclass.newtab_webplayer("Player One", "https://www.id.net/profile/player-1");
