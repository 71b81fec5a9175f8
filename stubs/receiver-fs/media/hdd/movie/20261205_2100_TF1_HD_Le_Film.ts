recording stand-in: not a video
