#!/usr/bin/env bash
# Starts the leaderboard stand-in unless it is up (a second run adds to its board), then the example.
cd "$(dirname "$0")/.."
url=http://127.0.0.1:5080
curl -s $url >/dev/null || (dotnet run --project stubs/LeaderboardServer -- $url/ >/tmp/leaderboard.log 2>&1 &)
until curl -s $url >/dev/null; do sleep 1; done
LEADERBOARD_URL=$url/lb dotnet run --project example -- "$@"
