-- The hint database (MyGameConstants.FILE_HINT_NAME): nothing reads it, so it holds nothing.
VACUUM;
