-- The game-state database (MyGameConstants.FILE_GAMESTATE_NAME): what was solved and the last played level.
CREATE TABLE SolvedLevels (category INTEGER, stage INTEGER, level INTEGER);
CREATE TABLE SolvedStages (category INTEGER, stage INTEGER);
CREATE TABLE SolvedCategories (category INTEGER);
CREATE TABLE SolvedGames (game_name TEXT);
CREATE TABLE LastPlayLevel (category INTEGER, stage INTEGER, level INTEGER);
INSERT INTO LastPlayLevel VALUES (1, 1, 1);
