-- Stand-in for the tracker's PostgreSQL database: only the tables and columns that the code's plain
-- SQL reads (006 PostgresHandRepository.GetAllPlayers, GetCurrentPlayerIds, QueryGetPlayersInHand
-- with the PokerTracker 3 repository's schema "public"). The tables of the hidden queries are not known.
CREATE TABLE player (
    player_id     integer PRIMARY KEY,
    name          text    NOT NULL,
    poker_site_id integer NOT NULL
);

-- Other screen names of the same person (aliases) of a player.
CREATE TABLE sharedcombophands (
    hand_player_id integer NOT NULL REFERENCES player (player_id),
    player_id      integer NOT NULL REFERENCES player (player_id)
);

CREATE TABLE hands (
    id   integer PRIMARY KEY,
    base text    NOT NULL
);

CREATE TABLE handsplayers (
    hand_id     integer NOT NULL REFERENCES hands (id),
    player_id   integer NOT NULL REFERENCES player (player_id),
    seat_number integer NOT NULL,
    player_name text    NOT NULL
);
