#!/usr/bin/env bash
# Stand-in for the name service: points the server names that the game uses (the game servers of the option's
# server list, patch CDN, card-art CDN) at this machine by adding "127.0.0.1 NAME" lines to /etc/hosts when they
# are missing.
set -euo pipefail
for name in live-kr.example live-global.example staging-kr.example staging-global.example cdn.patch-cdn.example cdn.example; do
  grep -qE "^127\.0\.0\.1[[:space:]]+(.*[[:space:]])?${name//./\\.}([[:space:]]|$)" /etc/hosts ||
    echo "127.0.0.1 $name" >> /etc/hosts
done
