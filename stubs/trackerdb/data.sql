-- A little data for the stand-in tracker database (schema.sql).
INSERT INTO player (player_id, name, poker_site_id) VALUES
    (1, 'Hero', 100),
    (2, 'Villain', 100),
    (3, 'Fish', 100),
    (4, 'HeroAlias', 200);

INSERT INTO sharedcombophands (hand_player_id, player_id) VALUES (1, 4);

INSERT INTO hands (id, base) VALUES
    (1001, 'hold'),
    (1002, 'hold'),
    (1003, 'omah');

INSERT INTO handsplayers (hand_id, player_id, seat_number, player_name) VALUES
    (1001, 1, 1, 'Hero'),
    (1001, 2, 4, 'Villain'),
    (1001, 3, 6, 'Fish'),
    (1002, 1, 2, 'Hero'),
    (1002, 3, 5, 'Fish'),
    (1003, 1, 1, 'Hero'),
    (1003, 2, 2, 'Villain');
